namespace ComWin32V2
{
    partial class FrmCommunication
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCommunication));
            this.btnArret = new System.Windows.Forms.Button();
            this.btnLancer = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnAssistance = new System.Windows.Forms.Button();
            this.pb_internet = new System.Windows.Forms.PictureBox();
            this.pb_intranet = new System.Windows.Forms.PictureBox();
            this.lblInternet = new System.Windows.Forms.Label();
            this.lblIntranet = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnParam = new System.Windows.Forms.Button();
            this.lblNumeroPoste = new System.Windows.Forms.Label();
            this.lbl_lbPoste = new System.Windows.Forms.Label();
            this.pbx_Attente = new System.Windows.Forms.PictureBox();
            this.lbl_EnCours = new System.Windows.Forms.Label();
            this.pgb_Traitement = new System.Windows.Forms.ProgressBar();
            this.lbl_Progression = new System.Windows.Forms.Label();
            this.bgw_Traitement = new System.ComponentModel.BackgroundWorker();
            this.tmrAttente = new System.Windows.Forms.Timer(this.components);
            this.lvJournal = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imgJournal = new System.Windows.Forms.ImageList(this.components);
            this.pgb_TraitementGlobal = new System.Windows.Forms.ProgressBar();
            this.lbl_ProgressionEstime = new System.Windows.Forms.Label();
            this.bgw_testIntranet = new System.ComponentModel.BackgroundWorker();
            this.bgw_testInternet = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblTest = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_internet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_intranet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx_Attente)).BeginInit();
            this.SuspendLayout();
            // 
            // btnArret
            // 
            this.btnArret.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnArret.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnArret.Location = new System.Drawing.Point(12, 447);
            this.btnArret.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnArret.Name = "btnArret";
            this.btnArret.Size = new System.Drawing.Size(176, 36);
            this.btnArret.TabIndex = 0;
            this.btnArret.Text = "Arrêt du transfert";
            this.btnArret.UseVisualStyleBackColor = true;
            this.btnArret.Click += new System.EventHandler(this.btnArret_Click);
            // 
            // btnLancer
            // 
            this.btnLancer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLancer.Location = new System.Drawing.Point(518, 447);
            this.btnLancer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnLancer.Name = "btnLancer";
            this.btnLancer.Size = new System.Drawing.Size(176, 36);
            this.btnLancer.TabIndex = 0;
            this.btnLancer.Text = "Lancement du transfert";
            this.btnLancer.UseVisualStyleBackColor = true;
            this.btnLancer.Click += new System.EventHandler(this.btnLancer_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::ComWin32V2.Properties.Resources.Fond_de_page_v1_vide_haut;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Controls.Add(this.lblTest);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnAssistance);
            this.panel1.Controls.Add(this.pb_internet);
            this.panel1.Controls.Add(this.pb_intranet);
            this.panel1.Controls.Add(this.lblInternet);
            this.panel1.Controls.Add(this.lblIntranet);
            this.panel1.Controls.Add(this.lblVersion);
            this.panel1.Controls.Add(this.btnParam);
            this.panel1.Controls.Add(this.lblNumeroPoste);
            this.panel1.Controls.Add(this.lbl_lbPoste);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(706, 111);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::ComWin32V2.Properties.Resources.logo_belterex_horiz;
            this.panel2.Location = new System.Drawing.Point(11, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(156, 82);
            this.panel2.TabIndex = 18;
            // 
            // btnAssistance
            // 
            this.btnAssistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssistance.BackgroundImage = global::ComWin32V2.Properties.Resources.teleassistance48x48;
            this.btnAssistance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAssistance.Location = new System.Drawing.Point(593, 11);
            this.btnAssistance.Name = "btnAssistance";
            this.btnAssistance.Size = new System.Drawing.Size(48, 48);
            this.btnAssistance.TabIndex = 17;
            this.toolTip1.SetToolTip(this.btnAssistance, "Assistance");
            this.btnAssistance.UseVisualStyleBackColor = true;
            this.btnAssistance.Click += new System.EventHandler(this.btnAssistance_Click);
            // 
            // pb_internet
            // 
            this.pb_internet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_internet.BackColor = System.Drawing.Color.Transparent;
            this.pb_internet.Location = new System.Drawing.Point(679, 77);
            this.pb_internet.Name = "pb_internet";
            this.pb_internet.Size = new System.Drawing.Size(16, 16);
            this.pb_internet.TabIndex = 16;
            this.pb_internet.TabStop = false;
            // 
            // pb_intranet
            // 
            this.pb_intranet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_intranet.BackColor = System.Drawing.Color.Transparent;
            this.pb_intranet.Location = new System.Drawing.Point(593, 77);
            this.pb_intranet.Name = "pb_intranet";
            this.pb_intranet.Size = new System.Drawing.Size(16, 16);
            this.pb_intranet.TabIndex = 15;
            this.pb_intranet.TabStop = false;
            // 
            // lblInternet
            // 
            this.lblInternet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInternet.AutoSize = true;
            this.lblInternet.BackColor = System.Drawing.Color.Transparent;
            this.lblInternet.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblInternet.Location = new System.Drawing.Point(620, 77);
            this.lblInternet.Name = "lblInternet";
            this.lblInternet.Size = new System.Drawing.Size(59, 18);
            this.lblInternet.TabIndex = 14;
            this.lblInternet.Text = "Internet";
            // 
            // lblIntranet
            // 
            this.lblIntranet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIntranet.AutoSize = true;
            this.lblIntranet.BackColor = System.Drawing.Color.Transparent;
            this.lblIntranet.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblIntranet.Location = new System.Drawing.Point(534, 77);
            this.lblIntranet.Name = "lblIntranet";
            this.lblIntranet.Size = new System.Drawing.Size(58, 18);
            this.lblIntranet.TabIndex = 13;
            this.lblIntranet.Text = "Intranet";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblVersion.Location = new System.Drawing.Point(297, 77);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(231, 16);
            this.lblVersion.TabIndex = 12;
            this.lblVersion.Text = "version";
            // 
            // btnParam
            // 
            this.btnParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParam.BackgroundImage = global::ComWin32V2.Properties.Resources.parametres;
            this.btnParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnParam.Location = new System.Drawing.Point(647, 11);
            this.btnParam.Name = "btnParam";
            this.btnParam.Size = new System.Drawing.Size(48, 48);
            this.btnParam.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btnParam, "Configuration");
            this.btnParam.UseVisualStyleBackColor = true;
            this.btnParam.Click += new System.EventHandler(this.btnParam_Click);
            // 
            // lblNumeroPoste
            // 
            this.lblNumeroPoste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumeroPoste.AutoSize = true;
            this.lblNumeroPoste.BackColor = System.Drawing.Color.Transparent;
            this.lblNumeroPoste.Font = new System.Drawing.Font("Calibri", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumeroPoste.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblNumeroPoste.Location = new System.Drawing.Point(396, 14);
            this.lblNumeroPoste.Name = "lblNumeroPoste";
            this.lblNumeroPoste.Size = new System.Drawing.Size(63, 33);
            this.lblNumeroPoste.TabIndex = 5;
            this.lblNumeroPoste.Text = "        ";
            // 
            // lbl_lbPoste
            // 
            this.lbl_lbPoste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_lbPoste.AutoSize = true;
            this.lbl_lbPoste.BackColor = System.Drawing.Color.Transparent;
            this.lbl_lbPoste.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_lbPoste.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbl_lbPoste.Location = new System.Drawing.Point(297, 25);
            this.lbl_lbPoste.Name = "lbl_lbPoste";
            this.lbl_lbPoste.Size = new System.Drawing.Size(87, 18);
            this.lbl_lbPoste.TabIndex = 4;
            this.lbl_lbPoste.Text = "N° de Poste :";
            // 
            // pbx_Attente
            // 
            this.pbx_Attente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbx_Attente.BackColor = System.Drawing.Color.Transparent;
            this.pbx_Attente.Image = global::ComWin32V2.Properties.Resources.engrenage24x24;
            this.pbx_Attente.Location = new System.Drawing.Point(12, 368);
            this.pbx_Attente.Name = "pbx_Attente";
            this.pbx_Attente.Size = new System.Drawing.Size(24, 23);
            this.pbx_Attente.TabIndex = 6;
            this.pbx_Attente.TabStop = false;
            this.pbx_Attente.Visible = false;
            // 
            // lbl_EnCours
            // 
            this.lbl_EnCours.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_EnCours.AutoEllipsis = true;
            this.lbl_EnCours.BackColor = System.Drawing.Color.Transparent;
            this.lbl_EnCours.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_EnCours.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbl_EnCours.Location = new System.Drawing.Point(42, 367);
            this.lbl_EnCours.Name = "lbl_EnCours";
            this.lbl_EnCours.Size = new System.Drawing.Size(541, 28);
            this.lbl_EnCours.TabIndex = 6;
            this.lbl_EnCours.Text = "     ";
            this.lbl_EnCours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pgb_Traitement
            // 
            this.pgb_Traitement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgb_Traitement.Location = new System.Drawing.Point(12, 398);
            this.pgb_Traitement.Name = "pgb_Traitement";
            this.pgb_Traitement.Size = new System.Drawing.Size(682, 23);
            this.pgb_Traitement.TabIndex = 7;
            // 
            // lbl_Progression
            // 
            this.lbl_Progression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Progression.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Progression.Font = new System.Drawing.Font("Calibri", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Progression.ForeColor = System.Drawing.Color.Green;
            this.lbl_Progression.Location = new System.Drawing.Point(597, 361);
            this.lbl_Progression.Name = "lbl_Progression";
            this.lbl_Progression.Size = new System.Drawing.Size(97, 34);
            this.lbl_Progression.TabIndex = 8;
            this.lbl_Progression.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bgw_Traitement
            // 
            this.bgw_Traitement.WorkerReportsProgress = true;
            this.bgw_Traitement.WorkerSupportsCancellation = true;
            this.bgw_Traitement.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_Traitement_DoWork);
            this.bgw_Traitement.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_Traitement_ProgressChanged);
            this.bgw_Traitement.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_Traitement_RunWorkerCompleted);
            // 
            // tmrAttente
            // 
            this.tmrAttente.Interval = 1000;
            this.tmrAttente.Tick += new System.EventHandler(this.tmrAttente_Tick);
            // 
            // lvJournal
            // 
            this.lvJournal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvJournal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvJournal.FullRowSelect = true;
            this.lvJournal.GridLines = true;
            this.lvJournal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvJournal.HideSelection = false;
            this.lvJournal.LargeImageList = this.imgJournal;
            this.lvJournal.Location = new System.Drawing.Point(12, 118);
            this.lvJournal.MultiSelect = false;
            this.lvJournal.Name = "lvJournal";
            this.lvJournal.Size = new System.Drawing.Size(682, 240);
            this.lvJournal.SmallImageList = this.imgJournal;
            this.lvJournal.TabIndex = 9;
            this.lvJournal.UseCompatibleStateImageBehavior = false;
            this.lvJournal.View = System.Windows.Forms.View.Details;
            this.lvJournal.Resize += new System.EventHandler(this.lvJournal_Resize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Informations sur l\'état du transfert";
            this.columnHeader1.Width = 672;
            // 
            // imgJournal
            // 
            this.imgJournal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgJournal.ImageStream")));
            this.imgJournal.TransparentColor = System.Drawing.Color.Magenta;
            this.imgJournal.Images.SetKeyName(0, "Serious.bmp");
            this.imgJournal.Images.SetKeyName(1, "SuccessComplete.bmp");
            this.imgJournal.Images.SetKeyName(2, "Retry.bmp");
            this.imgJournal.Images.SetKeyName(3, "Warning.bmp");
            this.imgJournal.Images.SetKeyName(4, "NoActionMod.bmp");
            this.imgJournal.Images.SetKeyName(5, "OKMod.bmp");
            // 
            // pgb_TraitementGlobal
            // 
            this.pgb_TraitementGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgb_TraitementGlobal.Location = new System.Drawing.Point(12, 423);
            this.pgb_TraitementGlobal.Name = "pgb_TraitementGlobal";
            this.pgb_TraitementGlobal.Size = new System.Drawing.Size(682, 12);
            this.pgb_TraitementGlobal.TabIndex = 10;
            // 
            // lbl_ProgressionEstime
            // 
            this.lbl_ProgressionEstime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_ProgressionEstime.AutoEllipsis = true;
            this.lbl_ProgressionEstime.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ProgressionEstime.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ProgressionEstime.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbl_ProgressionEstime.Location = new System.Drawing.Point(195, 450);
            this.lbl_ProgressionEstime.Name = "lbl_ProgressionEstime";
            this.lbl_ProgressionEstime.Size = new System.Drawing.Size(312, 20);
            this.lbl_ProgressionEstime.TabIndex = 11;
            this.lbl_ProgressionEstime.Text = "     ";
            this.lbl_ProgressionEstime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // bgw_testIntranet
            // 
            this.bgw_testIntranet.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_testIntranet_DoWork);
            this.bgw_testIntranet.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_testIntranet_RunWorkerCompleted);
            // 
            // bgw_testInternet
            // 
            this.bgw_testInternet.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_testInternet_DoWork);
            this.bgw_testInternet.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_testInternet_RunWorkerCompleted);
            // 
            // lblTest
            // 
            this.lblTest.AutoSize = true;
            this.lblTest.Font = new System.Drawing.Font("Calibri", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTest.ForeColor = System.Drawing.Color.Red;
            this.lblTest.Location = new System.Drawing.Point(173, 14);
            this.lblTest.Name = "lblTest";
            this.lblTest.Size = new System.Drawing.Size(85, 42);
            this.lblTest.TabIndex = 19;
            this.lblTest.Text = "TEST";
            this.lblTest.Visible = false;
            // 
            // FrmCommunication
            // 
            this.AcceptButton = this.btnLancer;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::ComWin32V2.Properties.Resources.Fond_de_page_v1_vide1;
            this.CancelButton = this.btnArret;
            this.ClientSize = new System.Drawing.Size(706, 496);
            this.Controls.Add(this.btnArret);
            this.Controls.Add(this.lbl_ProgressionEstime);
            this.Controls.Add(this.pgb_TraitementGlobal);
            this.Controls.Add(this.btnLancer);
            this.Controls.Add(this.lvJournal);
            this.Controls.Add(this.lbl_Progression);
            this.Controls.Add(this.pgb_Traitement);
            this.Controls.Add(this.pbx_Attente);
            this.Controls.Add(this.lbl_EnCours);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmCommunication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Belterex de Mitatra - Logiciel de communication";
            this.Activated += new System.EventHandler(this.FrmCommunication_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCommunication_FormClosing);
            this.Load += new System.EventHandler(this.FrmCommunication_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_internet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_intranet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx_Attente)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnArret;
        private System.Windows.Forms.Button btnLancer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblNumeroPoste;
        private System.Windows.Forms.Label lbl_lbPoste;
        private System.Windows.Forms.PictureBox pbx_Attente;
        private System.Windows.Forms.Label lbl_EnCours;
        private System.Windows.Forms.ProgressBar pgb_Traitement;
        private System.Windows.Forms.Label lbl_Progression;
        private System.ComponentModel.BackgroundWorker bgw_Traitement;
        private System.Windows.Forms.Timer tmrAttente;
        private System.Windows.Forms.Button btnParam;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.ListView lvJournal;
        private System.Windows.Forms.ImageList imgJournal;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ProgressBar pgb_TraitementGlobal;
        private System.Windows.Forms.Label lbl_ProgressionEstime;
        private System.Windows.Forms.Label lblInternet;
        private System.Windows.Forms.Label lblIntranet;
        private System.ComponentModel.BackgroundWorker bgw_testIntranet;
        private System.ComponentModel.BackgroundWorker bgw_testInternet;
        private System.Windows.Forms.PictureBox pb_internet;
        private System.Windows.Forms.PictureBox pb_intranet;
        private System.Windows.Forms.Button btnAssistance;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblTest;
    }
}
