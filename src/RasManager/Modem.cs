using System;
using Ras;
using ComWin32V2;

namespace RasManager
{
    /// <summary>
    /// Responsable de la gestion du modem téléphonique et des connexions distantes.
    /// </summary>
    public class Modem
    {
        #region Propriétés

        /// <summary>
        /// Nom du profil d'appel vers le service exploitation.
        /// </summary>
        private const string RAS_BELTEREX_MITATRA = "BELTEREX MITATRA";

        /// <summary>
        /// Nom du profil d'appel standard.
        /// </summary>
        private const string RAS_BELTEREX_STANDARD = "BELTEREX STANDARD";

        /// <summary>
        /// Numéro de téléphone SAV Mitatra.
        /// </summary>
        private const string RAS_NUMERO_TELEPHONE = "0100000000";

        #endregion

        #region Fields

        private RasConnection rasConn = null;

        #endregion

        #region Evènements

        public event RasErrorEventHandler Error;

        #endregion

        #region Création des connexions

        /// <summary>
        /// Crée les entrées RAS nécessaires pour la connexion vers BELTEREX.
        /// Si elles existent déjà, elles sont conservées telles quelles.
        /// </summary>
        public void CreerRas()
        {
            RasEntry.GetEntry(String.Empty);
            System.Runtime.InteropServices.Marshal.SizeOf(typeof(GUID));

            // An entry that already exists keeps its own settings, so a changed number here only
            // reaches machines where the entry is created fresh.
            if (!RasEntry.Exist(RAS_BELTEREX_MITATRA))
            {
                RasEntry.SetEntry(new RasEntry(RAS_BELTEREX_MITATRA, RAS_NUMERO_TELEPHONE, "modem", null));
            }

            RasEntry.GetEntry(String.Empty);
            System.Runtime.InteropServices.Marshal.SizeOf(typeof(GUID));

            if (!RasEntry.Exist(RAS_BELTEREX_STANDARD))
            {
                RasEntry.SetEntry(new RasEntry(RAS_BELTEREX_STANDARD, "0,0100000000", "modem", null));
            }
        }

        #endregion

        #region Connect

        /// <summary>
        /// Démarre la connexion.
        /// </summary>
        /// <param name="nomRas">Nom de l'entrée RAS à utiliser</param>
        /// <param name="profil">login utilisateur de la connexion</param>
        /// <param name="motDePasse">Mot de passe de la connexion</param>
        public void Connexion(string nomRas, string profil, string motDePasse)
        {
            // The connection is built once and reused, so the Error handler is attached only once
            // and each error is forwarded a single time.
            if (rasConn == null)
            {
                rasConn = new RasConnection();

                // inscription de l'évènement Error avant la connexion.
                rasConn.Error += new RasErrorEventHandler(rasConn_Error);
            }

            // An unknown entry name throws before anything is logged or dialled.
            if (RasEntry.Exist(nomRas))
            {
                RasEntry entry = RasEntry.GetEntry(nomRas);
                
                // The number comes from the stored entry, so later edits to that entry take effect
                // here.
                rasConn.EntryName = entry.EntryName;
                rasConn.PhoneNumber = entry.LocalPhoneNumber;
                rasConn.UserName = profil;
                rasConn.Password = motDePasse;

                //trace la connexion 
                LogManager.Trace("Connexion"
                    , "user:" + profil + " tel:" + entry.LocalPhoneNumber
                    , new Parametres());
                
                // la connexion
                rasConn.Dial();
            }
            else
            {
                throw new Exception("La connexion " + nomRas + "n'existe pas.");
            }
        }

        /// <summary>
        /// If nobody subscribes to Error, connection errors are dropped silently. The sender passes
        /// through unchanged.
        /// </summary>
        private void rasConn_Error(object sender, RasErrorEventArgs e)
        {
            // déviation de l'évènement Error
            if (Error != null)
                Error(sender, e);
        }

        #endregion

        #region Déconnexion

        /// <summary>
        /// Ferme la connexion.
        /// </summary>
        public void Deconnexion()
        {
            // Calling this before any Connexion does nothing.
            if (rasConn != null)
            {
                rasConn.HandUp();
            }
        }

        #endregion
    }
}
