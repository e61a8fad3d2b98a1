// Remplaçant du moteur de base de données Apollo (bibliothèque native Windows) derrière sde50 :
// il lit et écrit de vrais fichiers dBASE III (.dbf, texte en page de code 1252) dans des zones de travail.
// Un fichier d'index est un texte d'une ligne par étiquette : étiquette|clé (champs joints par +)|option|ordre.
// Ce remplaçant laisse de côté la condition d'un index, l'option Idx_Empty, le type RDEType et le mode Exclusive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Apollo
{
    public static class sde50
    {
        private class Champ { public string Nom; public char Type; public int Taille; public int Position; }

        private class Ordre { public string Fichier; public string Etiquette; public string[] Cle; public bool Unique; public bool Descendant; }

        private class Table
        {
            public string Fichier, Alias;
            public bool LectureSeule, Modifie;
            public byte[] Entete;
            public int TailleEnregistrement;
            public List<Champ> Champs = new List<Champ>();
            public List<byte[]> Enregistrements = new List<byte[]>();
            public List<Ordre> Ordres = new List<Ordre>();
            public int OrdreCourant;
            public int Courant = -1;
        }

        private static readonly Encoding Texte = Encoding.GetEncoding(1252);
        private static readonly Dictionary<short, Table> zones = new Dictionary<short, Table>();
        private static short zoneCourante = 1;
        private static bool sansSupprimes;

        #region Zones de travail
        public static void SetDeleted(bool actif) { sansSupprimes = actif; }

        public static void Select(int zone) { zoneCourante = (short)zone; }

        public static void Use(string fichier, string alias)
        {
            if (zones.ContainsKey(zoneCourante))
                Close();
            byte[] octets = File.ReadAllBytes(fichier);
            Table t = new Table { Fichier = fichier, Alias = alias };
            int tailleEntete = BitConverter.ToInt16(octets, 8);
            t.TailleEnregistrement = BitConverter.ToInt16(octets, 10);
            t.Entete = octets.Take(tailleEntete).ToArray();
            int position = 1;
            for (int i = 32; i + 32 <= tailleEntete && octets[i] != 0x0D; i += 32)
            {
                t.Champs.Add(new Champ { Nom = Texte.GetString(octets, i, 11).TrimEnd('\0', ' ').ToUpperInvariant(), Type = (char)octets[i + 11], Taille = octets[i + 16], Position = position });
                position += octets[i + 16];
            }
            for (int n = 0; n < BitConverter.ToInt32(octets, 4); n++)
                t.Enregistrements.Add(octets.Skip(tailleEntete + n * t.TailleEnregistrement).Take(t.TailleEnregistrement).ToArray());
            zones[zoneCourante] = t;
            GoTop();
        }

        public static void Use(string fichier, string alias, string[] index)
        {
            Use(fichier, alias);
            foreach (string nom in index)
                IndexOpen(nom);
            Courante().OrdreCourant = index.Length > 0 ? 1 : 0;
            GoTop();
        }

        public static WorkArea Use(string fichier, string alias, OpenMode mode, RDEType type)
        {
            zoneCourante = ZoneLibre();
            Use(fichier, alias);
            Courante().LectureSeule = mode == OpenMode.ReadOnly;
            return Handle<WorkArea>(zoneCourante);
        }

        public static WorkArea CreateNew(string fichier, string alias, RDEType type, short nombreChamps)
        {
            zoneCourante = ZoneLibre();
            byte[] entete = new byte[33];
            entete[0] = 3;
            entete[8] = 33;
            entete[10] = 1;
            entete[32] = 0x0D;
            zones[zoneCourante] = new Table { Fichier = fichier, Alias = alias, Entete = entete, TailleEnregistrement = 1, Modifie = true };
            return Handle<WorkArea>(zoneCourante);
        }

        public static WorkArea WorkArea(string alias)
        {
            return Handle<WorkArea>(zones.Where(z => string.Equals(z.Value.Alias, alias, StringComparison.OrdinalIgnoreCase)).Select(z => z.Key).FirstOrDefault());
        }

        public static string Alias(WorkArea zone)
        {
            Table t;
            return zones.TryGetValue((short)zone.GetHashCode(), out t) ? t.Alias : "";
        }

        public static WorkArea sx_Select(WorkArea zone)
        {
            short precedente = zoneCourante;
            zoneCourante = (short)zone.GetHashCode();
            return Handle<WorkArea>(precedente);
        }

        public static void Commit() { Ecrire(Courante()); }

        public static void Close()
        {
            Ecrire(Courante());
            zones.Remove(zoneCourante);
        }

        public static void CloseAll()
        {
            foreach (Table t in zones.Values)
                Ecrire(t);
            zones.Clear();
        }
        #endregion

        #region Index
        public static void Index(string fichier, string cle) { Index(fichier, cle, IndexOption.Idx_None, Order.Ascending, ""); }

        public static OrderNumber Index(string fichier, string cle, IndexOption option, Order ordre, string condition)
        {
            return IndexTag(fichier, null, cle, option, ordre, condition);
        }

        public static OrderNumber IndexTag(string fichier, string etiquette, string cle, IndexOption option, Order ordre, string condition)
        {
            fichier = NomIndex(fichier);
            List<string> lignes = etiquette != null && File.Exists(fichier) ? File.ReadAllLines(fichier).Where(l => l.Split('|')[0] != etiquette).ToList() : new List<string>();
            string ligne = string.Join("|", etiquette ?? "", cle, (int)option, (int)ordre);
            lignes.Add(ligne);
            File.WriteAllLines(fichier, lignes);
            return Activer(fichier, ligne);
        }

        public static OrderNumber IndexOpen(string fichier)
        {
            fichier = NomIndex(fichier);
            return File.ReadAllLines(fichier).Select(ligne => Activer(fichier, ligne)).ToList()[0];
        }

        public static OrderNumber IndexOrd() { return Handle<OrderNumber>((short)Courante().OrdreCourant); }
        #endregion

        #region Déplacements
        public static void GoTop()
        {
            List<int> parcours = Parcours(Courante());
            Courante().Courant = parcours.Count > 0 ? parcours[0] : -1;
        }

        public static void Skip()
        {
            Table t = Courante();
            List<int> parcours = Parcours(t);
            int rang = parcours.IndexOf(t.Courant);
            t.Courant = rang >= 0 && rang + 1 < parcours.Count ? parcours[rang + 1] : -1;
        }

        public static bool Seek(string valeur)
        {
            Table t = Courante();
            Ordre ordre = t.OrdreCourant > 0 ? t.Ordres[t.OrdreCourant - 1] : null;
            t.Courant = ordre == null ? -1 : Parcours(t).Where(i => Cle(t, ordre, i).StartsWith(valeur, StringComparison.Ordinal)).DefaultIfEmpty(-1).First();
            return t.Courant >= 0;
        }

        public static bool Eof() { return Courante().Courant < 0; }
        #endregion

        #region Champs et enregistrements
        public static string GetString(string champ)
        {
            Table t = Courante();
            Champ c = Trouver(t, champ);
            return t.Courant < 0 ? new string(' ', c.Taille) : Texte.GetString(t.Enregistrements[t.Courant], c.Position, c.Taille);
        }

        public static string GetTrimString(string champ) { return GetString(champ).TrimEnd(); }

        public static void Replace(string champ, string valeur)
        {
            Table t = Courante();
            Champ c = Trouver(t, champ);
            if (t.Courant < 0)
                return;
            string texte = c.Type == 'N' ? (valeur ?? "").PadLeft(c.Taille) : (valeur ?? "").PadRight(c.Taille);
            Texte.GetBytes(texte.Substring(0, c.Taille)).CopyTo(t.Enregistrements[t.Courant], c.Position);
            t.Modifie = true;
        }

        public static void AppendBlank()
        {
            Table t = Courante();
            t.Enregistrements.Add(Enumerable.Repeat((byte)' ', t.TailleEnregistrement).ToArray());
            t.Courant = t.Enregistrements.Count - 1;
            t.Modifie = true;
        }

        public static void Delete()
        {
            Table t = Courante();
            if (t.Courant < 0)
                return;
            t.Enregistrements[t.Courant][0] = (byte)'*';
            t.Modifie = true;
        }
        #endregion

        #region Outils
        private static Table Courante()
        {
            Table t;
            if (!zones.TryGetValue(zoneCourante, out t))
                throw new InvalidOperationException("Aucune table ouverte dans la zone " + zoneCourante);
            return t;
        }

        private static short ZoneLibre()
        {
            short zone = 1;
            while (zones.ContainsKey(zone))
                zone++;
            return zone;
        }

        private static Champ Trouver(Table t, string champ)
        {
            Champ c = t.Champs.FirstOrDefault(x => x.Nom == champ.ToUpperInvariant());
            if (c == null)
                throw new ArgumentException("Champ inconnu : " + champ);
            return c;
        }

        /// <summary>
        /// .ntx is the extension of Clipper index files, which are binary B-trees holding one order
        /// each. Here the file under that name is plain text, one line per tag, and IndexTag can
        /// add several tags to the same file. A real NTX driver cannot open what this stub writes,
        /// and this stub cannot read a real .ntx file.
        /// </summary>
        private static string NomIndex(string fichier) { return Path.HasExtension(fichier) ? fichier : fichier + ".ntx"; }

        private static OrderNumber Activer(string fichier, string ligne)
        {
            string[] parties = ligne.Split('|');
            Table t = Courante();
            t.Ordres.RemoveAll(o => o.Fichier == fichier && o.Etiquette == parties[0]);
            t.Ordres.Add(new Ordre
            {
                Fichier = fichier,
                Etiquette = parties[0],
                Cle = parties[1].Split('+').Select(nom => nom.Trim()).ToArray(),
                Unique = parties[2] == ((int)IndexOption.Idx_Unique).ToString(),
                Descendant = parties[3] == ((int)Order.Descending).ToString()
            });
            t.OrdreCourant = t.Ordres.Count;
            GoTop();
            return Handle<OrderNumber>((short)t.OrdreCourant);
        }

        private static string Cle(Table t, Ordre ordre, int enregistrement)
        {
            return string.Concat(ordre.Cle.Select(nom => { Champ c = Trouver(t, nom); return Texte.GetString(t.Enregistrements[enregistrement], c.Position, c.Taille); }));
        }

        /// <summary>
        /// Les enregistrements visibles, dans l'ordre de l'index courant, recalculé à chaque appel : un enregistrement
        /// modifié prend aussitôt sa nouvelle place.
        /// </summary>
        private static List<int> Parcours(Table t)
        {
            IEnumerable<int> liste = Enumerable.Range(0, t.Enregistrements.Count).Where(i => !sansSupprimes || t.Enregistrements[i][0] != '*');
            if (t.OrdreCourant == 0)
                return liste.ToList();
            Ordre ordre = t.Ordres[t.OrdreCourant - 1];
            liste = ordre.Descendant ? liste.OrderByDescending(i => Cle(t, ordre, i), StringComparer.Ordinal) : liste.OrderBy(i => Cle(t, ordre, i), StringComparer.Ordinal);
            if (ordre.Unique)
                liste = liste.GroupBy(i => Cle(t, ordre, i)).Select(g => g.First());
            return liste.ToList();
        }

        private static void Ecrire(Table t)
        {
            if (!t.Modifie || t.LectureSeule)
                return;
            DateTime jour = DateTime.Today;
            t.Entete[1] = (byte)(jour.Year - 1900);
            t.Entete[2] = (byte)jour.Month;
            t.Entete[3] = (byte)jour.Day;
            BitConverter.GetBytes(t.Enregistrements.Count).CopyTo(t.Entete, 4);
            using (FileStream flux = new FileStream(t.Fichier, FileMode.Create))
            {
                flux.Write(t.Entete, 0, t.Entete.Length);
                foreach (byte[] enregistrement in t.Enregistrements)
                    flux.Write(enregistrement, 0, enregistrement.Length);
                flux.WriteByte(0x1A);
            }
            t.Modifie = false;
        }

        /// <summary>
        /// Construit le handle (WorkArea, OrderNumber) à partir de son numéro, comme le fait le marshalling de l'appel natif.
        /// </summary>
        private static T Handle<T>(short id)
        {
            IntPtr memoire = Marshal.AllocHGlobal(sizeof(short));
            try
            {
                Marshal.WriteInt16(memoire, id);
                return (T)Marshal.PtrToStructure(memoire, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(memoire);
            }
        }
        #endregion
    }
}
