// Remplaçant d'une connexion RAS : aucun modem n'est appelé. Dial enregistre la connexion ouverte
// (entrée, numéro, utilisateur) dans le fichier rasconn.txt à côté du répertoire, HandUp la ferme ;
// quand la numérotation est impossible, Dial lève Error avec le code d'erreur RAS et son message.
using System.IO;

namespace Ras
{
    public class RasConnection
    {
        internal static readonly string FichierConnexion = Path.Combine(Path.GetDirectoryName(RasEntry.Repertoire), "rasconn.txt");

        public string EntryName { get; set; }
        public string PhoneNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public event RasErrorEventHandler Error;

        public void Dial()
        {
            if (File.Exists(FichierConnexion))
                OnError(602, "Le port est déjà ouvert.");
            else if (string.IsNullOrEmpty(PhoneNumber))
                OnError(623, "Impossible de trouver le numéro de téléphone de l'entrée " + EntryName + ".");
            else
                File.WriteAllText(FichierConnexion, EntryName + ";" + PhoneNumber + ";" + UserName);
        }

        public void HandUp()
        {
            File.Delete(FichierConnexion);
        }

        private void OnError(int code, string message)
        {
            if (Error != null)
                Error(this, new RasErrorEventArgs(code, message));
        }
    }
}
