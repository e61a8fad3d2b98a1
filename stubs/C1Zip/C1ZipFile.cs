// Remplaçant de la bibliothèque commerciale C1.C1Zip (archives zip), qu'aucun registre ne sert ici :
// il confie le travail à System.IO.Compression, avec les seuls membres qu'appelle CtrlComWin32.
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace C1.C1Zip
{
    public class C1ZipFile
    {
        private string fichier;

        public C1ZipFile()
        {
            Entries = new C1ZipEntryCollection(this);
        }

        public C1ZipFile(string fileName) : this()
        {
            fichier = fileName;
        }

        public C1ZipEntryCollection Entries { get; private set; }

        public void Create(string fileName)
        {
            fichier = fileName;
            using (new ZipArchive(File.Create(fileName), ZipArchiveMode.Create))
            {
            }
        }

        internal ZipArchive Ouvrir(ZipArchiveMode mode)
        {
            return ZipFile.Open(fichier, mode);
        }
    }

    public class C1ZipEntry
    {
        internal C1ZipEntry(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }

    public class C1ZipEntryCollection
    {
        private readonly C1ZipFile zip;

        internal C1ZipEntryCollection(C1ZipFile zip)
        {
            this.zip = zip;
        }

        public int Count
        {
            get { using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Read)) return archive.Entries.Count; }
        }

        public C1ZipEntry this[int index]
        {
            get { using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Read)) return new C1ZipEntry(archive.Entries[index].FullName); }
        }

        public void Add(string fileName)
        {
            Add(new[] { fileName });
        }

        public void Add(string[] fileNames)
        {
            using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Update))
                foreach (string fichier in fileNames)
                    archive.CreateEntryFromFile(fichier, Path.GetFileName(fichier));
        }

        public bool Contains(string name)
        {
            using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Read))
                return archive.GetEntry(name) != null;
        }

        public void Extract(string name, string destDir)
        {
            using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Read))
                Extraire(archive.GetEntry(name), destDir);
        }

        public void Extract(int index, string destDir)
        {
            using (ZipArchive archive = zip.Ouvrir(ZipArchiveMode.Read))
                Extraire(archive.Entries[index], destDir);
        }

        private static void Extraire(ZipArchiveEntry entree, string dossier)
        {
            entree.ExtractToFile(Path.Combine(dossier, entree.FullName.Split('/', '\\').Last()), true);
        }
    }
}
