/*
 * Holds one station's settings as plain settable properties with no validation. An instance is
 * passed to LogManager, where Trace decides whether trace lines are written, and to
 * ServiceManager, which copies the FTP account, passive mode and root into each request.
 */
namespace ComWin32V2
{
    /// <summary>
    /// Les paramètres d'un poste, lus au démarrage (param.txt, table de paramètres, applic.on) et partagés par les traitements.
    /// </summary>
    public class Parametres
    {
        public Parametres()
        {
            // Only NombreConnexionMaxi gets a default, 3; strings start null and bools false until
            // they are set.
            NombreConnexionMaxi = 3;
        }

        public string NumeroPoste { get; set; }
        public string NomApplication { get; set; }
        public string NomRas { get; set; }
        public string NomRasStandard { get; set; }
        public string UtilisateurModem { get; set; }
        public string MotDePasseModem { get; set; }
        public bool Reseau { get; set; }
        public bool Trace { get; set; }
        public string Racine { get; set; }
        public bool ModePassif { get; set; }
        public string DossierSource { get; set; }
        public string DossierCible { get; set; }
        public string DossierTravail { get; set; }
        public string AdresseServeurFTP { get; set; }
        public string ProfilFTP { get; set; }
        public string MotDePasseFTP { get; set; }
        public string TypeConnexion { get; set; }
        public int NumeroConnexion { get; set; }
        public int NombreConnexionMaxi { get; set; }
    }
}
