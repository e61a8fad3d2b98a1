namespace ComWin32V2
{
    partial class FrmParametres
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
            this.grpPointAcces = new System.Windows.Forms.GroupBox();
            this.chkUtiliserPreference = new System.Windows.Forms.CheckBox();
            this.rbIntranet = new System.Windows.Forms.RadioButton();
            this.rbInternet = new System.Windows.Forms.RadioButton();
            this.btnEnregistrer = new System.Windows.Forms.Button();
            this.btnEnvoiJournaux = new System.Windows.Forms.Button();
            this.btnFermer = new System.Windows.Forms.Button();
            this.lblEtat = new System.Windows.Forms.Label();
            this.grpPointAcces.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPointAcces
            // 
            this.grpPointAcces.Controls.Add(this.chkUtiliserPreference);
            this.grpPointAcces.Controls.Add(this.rbIntranet);
            this.grpPointAcces.Controls.Add(this.rbInternet);
            this.grpPointAcces.ForeColor = System.Drawing.Color.DarkGreen;
            this.grpPointAcces.Location = new System.Drawing.Point(12, 12);
            this.grpPointAcces.Name = "grpPointAcces";
            this.grpPointAcces.Size = new System.Drawing.Size(380, 100);
            this.grpPointAcces.TabIndex = 0;
            this.grpPointAcces.TabStop = false;
            this.grpPointAcces.Text = "Point d\'accès au service";
            // 
            // chkUtiliserPreference
            // 
            this.chkUtiliserPreference.AutoSize = true;
            this.chkUtiliserPreference.Location = new System.Drawing.Point(15, 28);
            this.chkUtiliserPreference.Name = "chkUtiliserPreference";
            this.chkUtiliserPreference.Size = new System.Drawing.Size(300, 22);
            this.chkUtiliserPreference.TabIndex = 0;
            this.chkUtiliserPreference.Text = "Toujours essayer d\'abord ce point d\'accès";
            this.chkUtiliserPreference.UseVisualStyleBackColor = true;
            // 
            // rbIntranet
            // 
            this.rbIntranet.AutoSize = true;
            this.rbIntranet.Location = new System.Drawing.Point(15, 62);
            this.rbIntranet.Name = "rbIntranet";
            this.rbIntranet.Size = new System.Drawing.Size(80, 22);
            this.rbIntranet.TabIndex = 1;
            this.rbIntranet.TabStop = true;
            this.rbIntranet.Text = "Intranet";
            this.rbIntranet.UseVisualStyleBackColor = true;
            // 
            // rbInternet
            // 
            this.rbInternet.AutoSize = true;
            this.rbInternet.Location = new System.Drawing.Point(140, 62);
            this.rbInternet.Name = "rbInternet";
            this.rbInternet.Size = new System.Drawing.Size(80, 22);
            this.rbInternet.TabIndex = 2;
            this.rbInternet.TabStop = true;
            this.rbInternet.Text = "Internet";
            this.rbInternet.UseVisualStyleBackColor = true;
            // 
            // btnEnregistrer
            // 
            this.btnEnregistrer.Location = new System.Drawing.Point(216, 118);
            this.btnEnregistrer.Name = "btnEnregistrer";
            this.btnEnregistrer.Size = new System.Drawing.Size(176, 36);
            this.btnEnregistrer.TabIndex = 1;
            this.btnEnregistrer.Text = "Enregistrer";
            this.btnEnregistrer.UseVisualStyleBackColor = true;
            this.btnEnregistrer.Click += new System.EventHandler(this.btnEnregistrer_Click);
            // 
            // btnEnvoiJournaux
            // 
            this.btnEnvoiJournaux.Location = new System.Drawing.Point(12, 170);
            this.btnEnvoiJournaux.Name = "btnEnvoiJournaux";
            this.btnEnvoiJournaux.Size = new System.Drawing.Size(176, 36);
            this.btnEnvoiJournaux.TabIndex = 2;
            this.btnEnvoiJournaux.Text = "Envoyer les journaux";
            this.btnEnvoiJournaux.UseVisualStyleBackColor = true;
            this.btnEnvoiJournaux.Click += new System.EventHandler(this.btnEnvoiJournaux_Click);
            // 
            // btnFermer
            // 
            this.btnFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnFermer.Location = new System.Drawing.Point(216, 170);
            this.btnFermer.Name = "btnFermer";
            this.btnFermer.Size = new System.Drawing.Size(176, 36);
            this.btnFermer.TabIndex = 3;
            this.btnFermer.Text = "Fermer";
            this.btnFermer.UseVisualStyleBackColor = true;
            // 
            // lblEtat
            // 
            this.lblEtat.AutoEllipsis = true;
            this.lblEtat.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblEtat.Location = new System.Drawing.Point(12, 215);
            this.lblEtat.Name = "lblEtat";
            this.lblEtat.Size = new System.Drawing.Size(380, 40);
            this.lblEtat.TabIndex = 4;
            // 
            // FrmParametres
            // 
            this.AcceptButton = this.btnEnregistrer;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnFermer;
            this.ClientSize = new System.Drawing.Size(404, 264);
            this.Controls.Add(this.grpPointAcces);
            this.Controls.Add(this.btnEnregistrer);
            this.Controls.Add(this.btnEnvoiJournaux);
            this.Controls.Add(this.btnFermer);
            this.Controls.Add(this.lblEtat);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParametres";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuration";
            this.grpPointAcces.ResumeLayout(false);
            this.grpPointAcces.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPointAcces;
        private System.Windows.Forms.CheckBox chkUtiliserPreference;
        private System.Windows.Forms.RadioButton rbIntranet;
        private System.Windows.Forms.RadioButton rbInternet;
        private System.Windows.Forms.Button btnEnregistrer;
        private System.Windows.Forms.Button btnEnvoiJournaux;
        private System.Windows.Forms.Button btnFermer;
        private System.Windows.Forms.Label lblEtat;
    }
}
