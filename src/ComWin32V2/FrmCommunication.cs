/*
 * Runs a data transfer and shows its progress in a journal. On load, two background workers test
 * Internet and intranet reachability at the same time, and each is timed. The first link to
 * succeed, or the faster of the two, becomes the preferred endpoint. A transfer runs in
 * bgw_Traitement through CtrlComWin32.LancerConnexion, either after the user confirms or on the
 * first activation when automatic launch is requested. A failed run is retried three minutes later
 * until the attempt counter passes the configured maximum, while a successful run closes the form.
 * The form is passed to the controller as its IMessage sink, and Encours, Liste and
 * ProgessionTotale marshal their calls to the UI thread with Invoke.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Apollo;
using Ras;

namespace ComWin32V2
{
    public partial class FrmCommunication : Form, IMessage
    {
        /// <summary>
        /// Built once in the constructor with this form as message sink; its parametresGlobaux
        /// carries the station number and the NumeroConnexion attempt counter used by the retry
        /// logic.
        /// </summary>
        private CtrlComWin32 gestionConnexion;
        /// <summary>
        /// Moment at which the retry timer restarts the transfer, set to now plus three minutes
        /// after a failed run.
        /// </summary>
        private DateTime heureReprise;
        private String fichierParaCom;
        /// <summary>
        /// When true, the first Activated event starts the transfer without asking.
        /// </summary>
        private Boolean lancementAuto;

        /// <summary>
        /// Start instant, kept as a TimeSpan of ticks; it is reset at 0% and 100% so each step's
        /// estimate is measured from that step's own start.
        /// </summary>
        private TimeSpan ts_dateDebut;
        /// <summary>
        /// Last percentage displayed; the labels are redrawn only when a report carries a different
        /// value.
        /// </summary>
        private int pourcentTransfert;

        /// <summary>
        /// Holds "Internet", "Intranet", or stays empty while neither connectivity test has
        /// succeeded.
        /// </summary>
        private String endPointPrioritaire = "";
        /// <summary>
        /// Delegates used to re-enter Encours, Liste and ProgessionTotale on the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void MessageEnCours(String libelle);
        private delegate void MessageLibelle(String libelle, TypeMessage.Icone icone);
        private delegate void MessagePorgressionTotale(int pourcentage);
        /// <summary>
        /// Recorded in Load just before each test worker starts; the completion handlers subtract
        /// them to get each link's response time.
        /// </summary>
        private DateTime debutInternet;
        private DateTime debutIntranet;
        // Un test de lien en échec garde une durée infinie : l'autre, s'il répond, devient le point d'accès préféré.
        private TimeSpan dureeInternet = TimeSpan.MaxValue;
        private TimeSpan dureeIntranet = TimeSpan.MaxValue;

        /// <summary>
        /// Any exception while building the controller from the parameter file shows the message
        /// with its stack trace, then ends the process before the form is shown.
        /// </summary>
        public FrmCommunication(String fichierParaCom, Boolean lancementAuto)
        {
            InitializeComponent();
            this.fichierParaCom = fichierParaCom;
            try
            {
                
                gestionConnexion = new CtrlComWin32(fichierParaCom, this);
                lblNumeroPoste.Text = gestionConnexion.parametresGlobaux.NumeroPoste;
                // The counter starts at 1 and each failure increments it before comparing with
                // NombreConnexionMaxi. With a maximum of 3, failures leave it at 2 and 3 (both
                // retried), then 4, which stops, so three runs in all.
                gestionConnexion.parametresGlobaux.NumeroConnexion = 1;
                lblVersion.Text = "Version n° " + Application.ProductVersion;
                this.lancementAuto = lancementAuto;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r" + ex.StackTrace, "Erreur paramètres");
                // Environment.Exit terminates immediately with code 0, even though this path is an
                // error.
                Environment.Exit(0);

            }
        }

        /// <summary>
        /// Writes a RAS error code and its message to the journal as an error line.
        /// </summary>
        private void modem_Error(object sender, RasErrorEventArgs e)
        {
            this.Liste("Erreur modem : " + e.ErrorCode.ToString() + " - " + e.ErrorMessage, TypeMessage.Icone.Erreur);
        }

        /// <summary>
        /// Called before every RunWorkerAsync. It stops the retry timer so the timer cannot start a
        /// second run, disables launching, resets both bars and records the start time for the
        /// estimate.
        /// </summary>
        private void debutTraitement()
        {
            this.tmrAttente.Enabled = false ;
            btnLancer.Enabled = false;
            pbx_Attente.Visible = true;
            pgb_Traitement.Value = 0;
            this.pgb_TraitementGlobal.Value = 0;
            ts_dateDebut = new TimeSpan(DateTime.Now.Ticks);
            
        }

        /// <summary>
        /// Undoes debutTraitement: clears the progress texts, stops the timer, re-enables launching
        /// and zeroes both bars.
        /// </summary>
        private void finTraitement()
        {
            this.lbl_Progression.Text = "";
            this.lbl_ProgressionEstime.Text = "";
            this.tmrAttente.Enabled = false;
            btnLancer.Enabled = true;
            pbx_Attente.Visible = false;
            pgb_Traitement.Value = 0;
            this.pgb_TraitementGlobal.Value = 0;
        }

        private void btnLancer_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter on the prompt does not start a transfer.
            if(MessageBox.Show("Voulez-vous commencer le transfert des données ?", "Connexion",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
            {
                debutTraitement();
                this.bgw_Traitement.RunWorkerAsync();
            }
        }

        private void btnArret_Click(object sender, EventArgs e)
        {
            this.lvJournal.Clear();
            this.lvJournal.Visible = false;
            this.Close();
        }

        /// <summary>
        /// Runs whatever closes the form: the stop button, a successful run, or the window's own
        /// close.
        /// </summary>
        private void FrmCommunication_FormClosing(object sender, FormClosingEventArgs e)
        {
            // fermeture de toutes les connexions Apollo
            Apollo.sde50.CloseAll();
        }

        private void bgw_Traitement_DoWork(object sender, DoWorkEventArgs e)
        {
            String endPoint = "";
            // A forced preference from the settings overrides the tests. Otherwise
            // endPointPrioritaire is used once at least one test worker has finished; while both
            // are still busy, an empty endpoint is passed.
            if (Properties.Settings.Default.UtiliserPreferenceEdnPoint)
            {
                endPoint = Properties.Settings.Default.EndPointPrefere;
            }
            else if (!bgw_testInternet.IsBusy || !bgw_testIntranet.IsBusy)
            {
                endPoint = endPointPrioritaire;
            }
            // The worker is handed over so the controller can report progress. An exception thrown
            // here reaches RunWorkerCompleted as e.Error, which drives the retries.
            gestionConnexion.LancerConnexion(bgw_Traitement, endPoint);
        }

        /// <summary>
        /// Estimates the remaining time from the average rate since the step began. For example,
        /// 25% after 10 s gives 2.5 %/s, so 75 / 2.5 = 30 s, shown as "Environ 30 secondes
        /// restant".
        /// </summary>
        private void bgw_Traitement_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgb_Traitement.Value = e.ProgressPercentage;
            // 0 and 100 mark step boundaries: the clock and the last shown percentage are reset,
            // and the estimate is cleared.
            if (pgb_Traitement.Value == 0 || pgb_Traitement.Value == 100)
            {
                this.ts_dateDebut = new TimeSpan(DateTime.Now.Ticks);
                this.pourcentTransfert = 0 ;
                lbl_Progression.Text = String.Format("{0}%", e.ProgressPercentage);
                lbl_ProgressionEstime.Text = "";
            }
            else
            {
                TimeSpan ts_dureeaction = new TimeSpan(DateTime.Now.Ticks) - this.ts_dateDebut;
                double pourcentSecondes = e.ProgressPercentage / ts_dureeaction.TotalSeconds;
                double secondesRestantesEstimees = 0;
                // Without a positive rate the estimate stays 0, which formatterTemps renders as "1
                // seconde".
                if (pourcentSecondes > 0)
                {
                    secondesRestantesEstimees = (100 - e.ProgressPercentage) / pourcentSecondes;
                }

                if (this.pourcentTransfert != e.ProgressPercentage)
                {
                    this.pourcentTransfert = e.ProgressPercentage;
                    lbl_Progression.Text = String.Format("{0}%", e.ProgressPercentage);
                    lbl_ProgressionEstime.Text = String.Format("Environ {0} restant", this.formatterTemps(secondesRestantesEstimees));   
                }
            }
        }

        private void bgw_Traitement_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The retry timer is stopped on every completion, whatever the outcome.
            tmrAttente.Enabled = false;
            if (e.Cancelled == true)
            {
                // This branch only shows a message; no control is reset here.
                MessageBox.Show("Operation annulée");
            }
            else
            {
                if (e.Error != null)
                {
                    finTraitement();
                    // NombreConnexionMaxi is read from a fresh Parametres instance on each
                    // failure.
                    Parametres parametres = new Parametres();
                    gestionConnexion.parametresGlobaux.NumeroConnexion++;
                    if (gestionConnexion.parametresGlobaux.NumeroConnexion <= parametres.NombreConnexionMaxi)
                    {
                        // The timer (1000 ms interval) then counts down each second and restarts
                        // the run at this time.
                        heureReprise = DateTime.Now.AddMinutes(3);
                        tmrAttente.Enabled = true;
                    }
                    else
                    {
                        this.Liste("Traitement en échec : Nombre de tentatives maximum atteintes.", TypeMessage.Icone.Erreur);
                        finTraitement();
                    }
                }
                else
                {
                    // The success line is written to the journal and the log before the journal is
                    // cleared and the form closes.
                    finTraitement();
                    this.Liste("Traitement terminé avec succès.", TypeMessage.Icone.Infos);
                    this.lvJournal.Clear();
                    this.lvJournal.Visible = false;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// May be called from the worker thread; Invoke blocks the caller until the UI has been
        /// updated. The value must lie within the bar's range, or ProgressBar throws.
        /// </summary>
        public void ProgessionTotale(int pourcentage)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MessagePorgressionTotale(this.ProgessionTotale), new object[] { pourcentage });
            }
            else
            {
                this.pgb_TraitementGlobal.Value = pourcentage;
            }
        }

        /// <summary>
        /// Shows the current action on the status label, marshalled to the UI thread like the other
        /// callbacks.
        /// </summary>
        public void Encours(String libelle)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MessageEnCours(this.Encours), new object[] { libelle });
            }
            else
            {
                lbl_EnCours.Text = libelle;
                // en cas d'attente, ne pas écrire dans le log, il y a une ligne par seconde
                if (!libelle.StartsWith("Reprise du traitement dans "))
                {
                    LogManager.Trace("Encours", libelle, this.gestionConnexion.parametresGlobaux);
                }
            }
        }

        /// <summary>
        /// Maps each icon to an index in imgJournal: 0 Serious, 1 SuccessComplete, 2 Retry, 3
        /// Warning. Aucun and unknown values get no image. Every line is also sent to
        /// LogManager.Log.
        /// </summary>
        public void Liste(String libelle, TypeMessage.Icone icone)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MessageLibelle(this.Liste), new object[] { libelle, icone });
            }
            else
            {
                ListViewItem item;
                switch (icone)
                {
                    case TypeMessage.Icone.Aucun:
                        item = new ListViewItem(libelle);
                        break;
                    case TypeMessage.Icone.Infos:
                        item = new ListViewItem(libelle, 1);
                        break;
                    case TypeMessage.Icone.Erreur:
                        item = new ListViewItem(libelle, 0);
                        break;
                    case TypeMessage.Icone.NouvelleTentative:
                        item = new ListViewItem(libelle, 2);
                        break;
                    case TypeMessage.Icone.Avertissement:
                        item = new ListViewItem(libelle, 3);
                        break;
                    default:
                        item = new ListViewItem(libelle);
                        break;
                }
                this.lvJournal.Items.Add(item);
                // Scrolls the list so the newest line is visible.
                item.EnsureVisible();
                // A width of -2 sizes the column to its header; as the last and only column, it
                // then fills the remaining width.
                this.lvJournal.Columns[0].Width = -2;
                LogManager.Log(libelle, this.gestionConnexion.parametresGlobaux);
            }
        }


        /// <summary>
        /// Fires every second during the wait. With 2 min 30 s remaining, it shows "Reprise du
        /// traitement dans 2 min 30 sec"; once the target time has passed, it restarts the run.
        /// </summary>
        private void tmrAttente_Tick(object sender, EventArgs e)
        {
            Encours(String.Format("Reprise du traitement dans {0} min {1} sec", this.heureReprise.Subtract(DateTime.Now).Minutes, this.heureReprise.Subtract(DateTime.Now).Seconds));
            if (DateTime.Now >= heureReprise)
            {
                tmrAttente.Enabled = false;
                debutTraitement();
                this.bgw_Traitement.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Formats seconds as French text. For example, 0.4 gives "1 seconde", 1.5 gives "2
        /// secondes", 45.3 gives "45 secondes", 125 gives "2 minutes et 5 secondes", exactly 3600
        /// gives "1 heure", and 5430 gives "1 heure et 30 minutes".
        /// </summary>
        private String formatterTemps(double temps)
        {
            try
            {
                String retour = "";
                if (temps <= 1)
                {
                    retour = "1 seconde";
                }
                else if (temps < 2)
                {
                    retour = "2 secondes";
                }
                else if (temps < 60)
                {
                    // The 0 format rounds, so 59.6 is shown as "60 secondes".
                    retour = String.Format("{0:0} secondes", temps);
                }
                else if (temps < (60*60))
                {
                    int minutes = Convert.ToInt32(Math.Floor(temps / 60));
                    int secondes = Convert.ToInt32(Math.Floor(temps - (minutes * 60)));
                    if (minutes == 1)
                    {
                        retour = "1 minute";
                    }
                    else
                    {
                        retour = String.Format("{0:0} minutes", minutes);
                    }
                    if (secondes == 1)
                    {
                        retour += " et 1 seconde";
                    }
                    else
                    {
                        retour += String.Format(" et {0:0} secondes",  secondes);
                    }
                }
                else if (temps == (60*60))
                {
                    retour = "1 heure";
                }
                else
                {
                    int heures = Convert.ToInt32(Math.Floor(temps / (60 * 60)));
                    int minutes = Convert.ToInt32(Math.Floor((temps - (heures*3600)) / 60));
                    if (heures == 1)
                    {
                        retour = "1 heure" ;
                    }
                    else
                    {
                        retour = String.Format("{0:0} heures", heures);
                    }
                    if (minutes == 1)
                    {
                        retour += " et 1 minute";
                    }
                    else
                    {
                        retour += String.Format(" et {0:0} minutes", minutes);
                    }
                }

                return retour;
            }
            catch
            {
                // Infinity or NaN makes Convert.ToInt32 throw OverflowException, which lands here.
                return "durée indéfinie";
            }
        }

        private void btnParam_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog modally on the same parameter file; gestionConnexion is
            // not rebuilt afterwards.
            new FrmParametres(this.fichierParaCom).ShowDialog(this);
        }

        private void lvJournal_Resize(object sender, EventArgs e)
        {
            // Keeps the single column fitted to the list's new width.
            this.lvJournal.Columns[0].Width = -2;
        }

        private void bgw_testInternet_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; an exception thrown by the test reaches the completion
            // handler as e.Error.
            e.Result = gestionConnexion.testConnectivitéInternet();
        }

        /// <summary>
        /// Shows NoActionMod unless the test returned true. On success, Internet wins outright if
        /// the intranet test is still running; otherwise it wins only if it was no slower than the
        /// intranet, whose duration stays at MaxValue if its test failed. A failure leaves
        /// endPointPrioritaire unchanged.
        /// </summary>
        private void bgw_testInternet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.pb_internet.Visible = false;
            this.pb_internet.Image = this.imgJournal.Images["NoActionMod.bmp"];
            if (e.Error == null && e.Result is bool && (bool)e.Result == true)
            {
                this.pb_internet.Image = this.imgJournal.Images["OKMod.bmp"];
                dureeInternet = (DateTime.Now - debutInternet);
                if (this.bgw_testIntranet.IsBusy)
                {
                    this.endPointPrioritaire = "Internet";
                }
                else if(dureeInternet <= dureeIntranet)
                {
                    this.endPointPrioritaire = "Internet";
                }

            }
            this.pb_internet.Visible = true;
        }

        private void bgw_testIntranet_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = gestionConnexion.testConnectivitéIntranet();
        }

        /// <summary>
        /// Mirrors the Internet handler. For example, if the intranet answers in 0.8 s while the
        /// Internet test is still busy, it becomes preferred; an Internet answer in 1.2 s then
        /// loses, because 1.2 &gt; 0.8.
        /// </summary>
        private void bgw_testIntranet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.pb_intranet.Visible = false;
            this.pb_intranet.Image = this.imgJournal.Images["NoActionMod.bmp"];
            if (e.Error == null && e.Result is bool && (bool)e.Result == true)
            {
                dureeIntranet = (DateTime.Now - debutIntranet);
                this.pb_intranet.Image = this.imgJournal.Images["OKMod.bmp"];
                if (this.bgw_testInternet.IsBusy)
                {
                    this.endPointPrioritaire = "Intranet";
                }
                else if (dureeIntranet <= dureeInternet)
                {
                    this.endPointPrioritaire = "Intranet";
                }
                
            }
            this.pb_intranet.Visible = true;
                
        }

        /// <summary>
        /// Both tests run concurrently, each timed from just before its own start. The TEST label
        /// is shown only when the VersionTest setting is on.
        /// </summary>
        private void FrmCommunication_Load(object sender, EventArgs e)
        {
            debutInternet = DateTime.Now;
            this.bgw_testInternet.RunWorkerAsync();
            debutIntranet = DateTime.Now;
            this.bgw_testIntranet.RunWorkerAsync();

            this.lblTest.Visible = Properties.Settings.Default.VersionTest;
            
        }

        private void btnAssistance_Click(object sender, EventArgs e)
        {
            // Assistance uses its own controller built from the same parameter file, separate from
            // gestionConnexion.
            CtrlComWin32 gestionConnect = new CtrlComWin32(this.fichierParaCom, this);
            gestionConnect.DemanderAssistance();
        }

        /// <summary>
        /// Activated fires each time the form gains focus, so the flag is cleared first to keep the
        /// automatic start to a single run.
        /// </summary>
        private void FrmCommunication_Activated(object sender, EventArgs e)
        {
            if (this.lancementAuto == true)
            {
                this.lancementAuto = false;
                debutTraitement();
                this.bgw_Traitement.RunWorkerAsync();
            }
        }

    }


}
