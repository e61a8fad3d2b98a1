// Remplaçant d'une entrée du répertoire RAS de Windows : les entrées sont gardées dans un fichier répertoire
// (rasphone.pbk du dossier de données de l'utilisateur), une section par entrée avec son numéro et son périphérique.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ras
{
    public class RasEntry
    {
        /// <summary>
        /// The phonebook file sits directly in the user's application data folder. Windows keeps
        /// its phonebooks under Microsoft\Network\Connections\Pbk instead, so Windows does not see
        /// entries written here, and entries made through Windows are not read here.
        /// </summary>
        internal static readonly string Repertoire = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "rasphone.pbk");

        public RasEntry(string entryName, string localPhoneNumber, string deviceType, string deviceName)
        {
            EntryName = entryName;
            LocalPhoneNumber = localPhoneNumber;
            DeviceType = deviceType;
            DeviceName = deviceName;
        }

        public string EntryName { get; set; }
        public string LocalPhoneNumber { get; set; }
        internal string DeviceType { get; set; }
        internal string DeviceName { get; set; }

        public static bool Exist(string entryName)
        {
            return Lire().ContainsKey(entryName);
        }

        public static RasEntry GetEntry(string entryName)
        {
            Dictionary<string, string> valeurs;
            if (!Lire().TryGetValue(entryName, out valeurs))
                valeurs = new Dictionary<string, string>();
            Func<string, string> valeur = cle => valeurs.ContainsKey(cle) ? valeurs[cle] : "";
            return new RasEntry(entryName, valeur("PhoneNumber"), valeur("DEVICE"), valeur("Device"));
        }

        public static void SetEntry(RasEntry entry)
        {
            List<string> lignes = new List<string>();
            foreach (var section in Lire().Where(s => s.Key != entry.EntryName))
            {
                lignes.Add("[" + section.Key + "]");
                lignes.AddRange(section.Value.Select(v => v.Key + "=" + v.Value));
            }
            lignes.Add("[" + entry.EntryName + "]");
            lignes.Add("DEVICE=" + entry.DeviceType);
            lignes.Add("Device=" + entry.DeviceName);
            lignes.Add("PhoneNumber=" + entry.LocalPhoneNumber);
            Directory.CreateDirectory(Path.GetDirectoryName(Repertoire));
            File.WriteAllLines(Repertoire, lignes);
        }

        private static Dictionary<string, Dictionary<string, string>> Lire()
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> courante = null;
            foreach (string ligne in File.Exists(Repertoire) ? File.ReadAllLines(Repertoire) : new string[0])
            {
                if (ligne.StartsWith("[") && ligne.EndsWith("]"))
                    sections[ligne.Substring(1, ligne.Length - 2)] = courante = new Dictionary<string, string>();
                else if (courante != null && ligne.Contains("="))
                    courante[ligne.Substring(0, ligne.IndexOf('='))] = ligne.Substring(ligne.IndexOf('=') + 1);
            }
            return sections;
        }
    }
}
