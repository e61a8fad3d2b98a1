/*
 * A fixed dialog that edits the user-scoped endpoint preference and sends the log file on demand.
 * The constructor copies Settings.Default into the check box and radio buttons, and Enregistrer
 * writes them back, saves and closes. The log button passes the table path and the form itself, as
 * IMessage, to CtrlComWin32, and Encours and Liste then show status text in lblEtat.
 */
using System;
using System.Windows.Forms;
using ComWin32V2.Properties;

namespace ComWin32V2
{
    public partial class FrmParametres : Form, IMessage
    {
        private String fichierParaCom;

        public FrmParametres(String fichierParaCom)
        {
            InitializeComponent();
            this.fichierParaCom = fichierParaCom;
            chkUtiliserPreference.Checked = Settings.Default.UtiliserPreferenceEdnPoint;
            rbInternet.Checked = Settings.Default.EndPointPrefere == "Internet";
            // Any stored value other than exactly Internet, including an empty one, selects
            // Intranet.
            rbIntranet.Checked = !rbInternet.Checked;
        }

        private void btnEnregistrer_Click(object sender, EventArgs e)
        {
            // Les traitements suivants essaient d'abord le point d'accès choisi.
            Settings.Default.UtiliserPreferenceEdnPoint = chkUtiliserPreference.Checked;
            Settings.Default.EndPointPrefere = rbInternet.Checked ? "Internet" : "Intranet";
            // Without Save, the choice would last only until the program exits.
            Settings.Default.Save();
            this.Close();
        }

        private void btnEnvoiJournaux_Click(object sender, EventArgs e)
        {
            try
            {
                CtrlComWin32 gestionConnexion = new CtrlComWin32(this.fichierParaCom, this);
                // Le fichier mouchard est le PARAM1 de la ligne MOU de la table de paramètres.
                Apollo.sde50.Select(1);
                Apollo.sde50.Use(this.fichierParaCom, "par_com", new[] { "par_com" });
                // A table without a MOU row yields an empty file name.
                String mouchard = Apollo.sde50.Seek("MOU") ? Apollo.sde50.GetTrimString("PARAM1") : "";
                Apollo.sde50.Close();
                if (gestionConnexion.TesterConnexion())
                {
                    gestionConnexion.envoiJournaux(mouchard);
                    Liste("Journaux envoyés au service.", TypeMessage.Icone.Infos);
                }
                else
                {
                    Liste("Service indisponible : journaux non envoyés.", TypeMessage.Icone.Erreur);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the table, the connection or the send, ends here as
                // red text instead of leaving the click handler.
                Liste("Echec de l'envoi des journaux : " + ex.Message, TypeMessage.Icone.Erreur);
            }
        }

        public void Encours(String libelle)
        {
            lblEtat.Text = libelle;
            // Refresh repaints at once, so the text appears even while the UI thread stays busy in
            // a long call.
            lblEtat.Refresh();
        }

        public void Liste(String libelle, TypeMessage.Icone icone)
        {
            lblEtat.Text = libelle;
            // Erreur shows red, and every other icon shows dark green.
            lblEtat.ForeColor = icone == TypeMessage.Icone.Erreur ? System.Drawing.Color.Red : System.Drawing.Color.DarkGreen;
        }

        public void ProgessionTotale(int pourcentage)
        {
        }
    }
}
