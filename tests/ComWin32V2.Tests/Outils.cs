/*
 * Test helpers shared by every test class. Station copies the sample station and service folders
 * into a fresh temp folder, makes the station copy current and starts ServiceComWin32.exe
 * processes on demand, while static helpers build dBASE tables, pump window messages and read
 * private fields. Messages implements IMessage to collect the lines that CtrlComWin32 lists.
 * Parallel execution is switched off for the assembly because tests change the process-wide
 * current directory, the saved settings and the open tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ComWin32V2.Tests
{
    /// <summary>
    /// Une copie du poste d'exemple et du dossier du service remplaçant (stubs/station, stubs/service), dossier courant des tests.
    /// </summary>
    public sealed class Station : IDisposable
    {
        /// <summary>
        /// Two local ports, one per endpoint, so a test can serve Intranet, Internet or both.
        /// </summary>
        public const string Intranet = "http://127.0.0.1:8731/ComWin32Service";
        public const string Internet = "http://127.0.0.1:8732/ComWin32Service";
        public static readonly string Programme = AppDomain.CurrentDomain.BaseDirectory;
        private readonly List<Process> services = new List<Process>();

        public Station()
        {
            Dossier = Path.Combine(Path.GetTempPath(), "station_" + Guid.NewGuid().ToString("N"));
            string depot = Programme;
            // Walks up from the test binaries to the folder holding ComWin32V2.sln; if none is
            // found, GetDirectoryName ends at null and Path.Combine throws.
            while (!File.Exists(Path.Combine(depot, "ComWin32V2.sln")))
                depot = Path.GetDirectoryName(depot);
            foreach (string source in Directory.GetFiles(Path.Combine(depot, "stubs", "station"), "*", SearchOption.AllDirectories).Concat(Directory.GetFiles(Path.Combine(depot, "stubs", "service"), "*", SearchOption.AllDirectories)))
            {
                // Keeps the path below stubs, so stubs/station/x lands in Dossier/station/x and
                // stubs/service/y in Dossier/service/y.
                string cible = Path.Combine(Dossier, source.Substring(Path.Combine(depot, "stubs").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(cible));
                File.Copy(source, cible);
            }
            Directory.SetCurrentDirectory(Poste);
            // The program writes comwin32.log beside its binaries, so the log of an earlier test
            // is removed to keep Journal to this one.
            File.Delete(Path.Combine(Programme, "comwin32.log"));
        }

        public string Dossier { get; private set; }
        public string Poste { get { return Path.Combine(Dossier, "station"); } }
        public string Service { get { return Path.Combine(Dossier, "service"); } }
        public string Journal { get { return File.ReadAllText(Path.Combine(Programme, "comwin32.log")); } }

        /// <summary>
        /// Démarre le service remplaçant sur les adresses données et attend qu'il réponde.
        /// </summary>
        public void DemarrerService(params string[] adresses)
        {
            // The service receives its folder and every address as arguments.
            services.Add(Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Programme, "ServiceComWin32.exe") + "\" \"" + Service + "\" " + string.Join(" ", adresses)) { UseShellExecute = false, RedirectStandardOutput = true }));
            foreach (string adresse in adresses)
                for (int essai = 0; ; essai++)
                {
                    try
                    {
                        // A successful TCP connection on the port counts as ready, and break ends
                        // the retries for this address.
                        using (new TcpClient("127.0.0.1", new Uri(adresse).Port)) break;
                    }
                    catch (SocketException) when (essai < 100)
                    {
                        Thread.Sleep(100);
                    }
                }
        }

        /// <summary>
        /// Écrit une table de paramètres dBASE III : CODE C(3), PARAM1 à PARAM3 C(60).
        /// </summary>
        public static void EcrireTable(string fichier, params string[][] lignes)
        {
            int[] tailles = { 3, 60, 60, 60 };
            string[] noms = { "CODE", "PARAM1", "PARAM2", "PARAM3" };
            Encoding texte = Encoding.GetEncoding(1252);
            using (BinaryWriter ecrivain = new BinaryWriter(File.Create(fichier)))
            {
                ecrivain.Write(new byte[] { 3, 126, 1, 1 });
                // The record count is written as a 4-byte little-endian integer.
                ecrivain.Write(lignes.Length);
                // Header length is 32 bytes of file header, plus 32 for each field, plus the 0x0D
                // terminator: 4 fields give 161.
                ecrivain.Write((short)(32 * noms.Length + 33));
                // Record length is one deletion-flag byte plus the field widths: 1+3+60+60+60 =
                // 184.
                ecrivain.Write((short)(1 + tailles.Sum()));
                ecrivain.Write(new byte[20]);
                for (int i = 0; i < noms.Length; i++)
                {
                    // Each 32-byte field descriptor holds the name padded with zeros to 11 bytes,
                    // type C, four zero bytes, the width and 15 zero bytes.
                    ecrivain.Write(texte.GetBytes(noms[i].PadRight(11, '\0')));
                    ecrivain.Write((byte)'C');
                    ecrivain.Write(new byte[4]);
                    ecrivain.Write((byte)tailles[i]);
                    ecrivain.Write(new byte[15]);
                }
                ecrivain.Write((byte)0x0D);
                foreach (string[] ligne in lignes)
                    ecrivain.Write(texte.GetBytes(" " + string.Concat(tailles.Select((taille, i) => (i < ligne.Length ? ligne[i] : "").PadRight(taille)))));
                // End-of-file marker.
                ecrivain.Write((byte)0x1A);
            }
        }

        /// <summary>
        /// Fait tourner les messages de la fenêtre jusqu'à ce que la condition soit vraie (30 secondes au plus).
        /// </summary>
        public static void Attendre(Func<bool> condition)
        {
            // Installs a Windows Forms context when none is present, so work posted back through
            // the context runs during the DoEvents loop below on this thread.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            DateTime limite = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                // Fails the test once 30 seconds pass without the condition becoming true.
                Assert.True(DateTime.Now < limite, "Délai dépassé");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Champ<T>(object objet, string nom)
        {
            // Finds only private instance fields declared on the object's own type; with a wrong
            // name GetField returns null and the call throws.
            return (T)objet.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objet);
        }

        public void Dispose()
        {
            foreach (Process service in services)
            {
                service.Kill();
                service.WaitForExit();
            }
            // Closing every table and leaving the temp folder lets the next test start from the
            // program folder.
            Apollo.sde50.CloseAll();
            Directory.SetCurrentDirectory(Programme);
        }
    }

    /// <summary>
    /// Recueille ce que CtrlComWin32 montre, comme la fenêtre FrmCommunication.
    /// </summary>
    class Messages : IMessage
    {
        /// <summary>
        /// Each entry is the icon value, a space, then the text, for example Erreur followed by the
        /// message.
        /// </summary>
        public readonly List<string> Lignes = new List<string>();

        /// <summary>
        /// Current-step text and progress are dropped; only listed lines are checked by the tests.
        /// </summary>
        public void Encours(string libelle) { }

        public void Liste(string libelle, TypeMessage.Icone icone) { Lignes.Add(icone + " " + libelle); }

        public void ProgessionTotale(int pourcentage) { }
    }
}
