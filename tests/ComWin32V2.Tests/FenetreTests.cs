/*
 * Drives the main window FrmCommunication and the settings window FrmParametres against a copy of
 * the sample station, with ServiceComWin32.exe started on the local addresses a test needs. Tests
 * read private fields through Station.Champ and pump messages with Station.Attendre until the
 * asynchronous work shows up. Each test starts and ends with the endpoint preference switched off
 * and Intranet preferred, saved through Settings.Default. Dispose closes every open form before
 * the Station is disposed, so no window, service or table carries over into the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ComWin32V2.Properties;
using Xunit;

namespace ComWin32V2.Tests
{
    /// <summary>
    /// Le programme tel que sa fenêtre le conduit : démarrage, lancement, reprise, arrêt, configuration, assistance.
    /// </summary>
    public class FenetreTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own station copy,
        /// which the constructor makes the current directory.
        /// </summary>
        private readonly Station station = new Station();

        public FenetreTests()
        {
            Preferer(false, "Intranet");
        }

        public void Dispose()
        {
            // ToList takes a snapshot, because closing a form removes it from
            // Application.OpenForms while the loop would still be enumerating it.
            foreach (Form fenetre in Application.OpenForms.Cast<Form>().ToList())
                fenetre.Close();
            Preferer(false, "Intranet");
            station.Dispose();
        }

        /// <summary>
        /// Save persists both values, so a later Settings.Default.Reload, here or in the windows,
        /// sees the same choice.
        /// </summary>
        private static void Preferer(bool utiliser, string endPoint)
        {
            Settings.Default.UtiliserPreferenceEdnPoint = utiliser;
            Settings.Default.EndPointPrefere = endPoint;
            Settings.Default.Save();
        }

        private static void Cliquer(Form fenetre, string bouton)
        {
            Station.Champ<Button>(fenetre, bouton).PerformClick();
        }

        /// <summary>
        /// Lance le transfert comme AUTO le fait, à l'activation de la fenêtre.
        /// </summary>
        private static FrmCommunication LancerAuto()
        {
            FrmCommunication fenetre = new FrmCommunication("param.dbf", true);
            fenetre.Show();
            // OnActivated is protected on Form, so it is invoked through reflection to start the
            // run that a true second constructor argument ties to activation.
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(fenetre, new object[] { EventArgs.Empty });
            return fenetre;
        }

        [Fact]
        public void LeDemarrageMontreLePosteEtRetientLeLienQuiRepond()
        {
            station.DemarrerService(Station.Internet);
            FrmCommunication fenetre = new FrmCommunication("param.dbf", false);
            fenetre.Show();
            // Waits until both link pictures are set, then expects Internet, the only address
            // served, to be kept as the priority endpoint.
            Station.Attendre(() => Station.Champ<PictureBox>(fenetre, "pb_internet").Image != null && Station.Champ<PictureBox>(fenetre, "pb_intranet").Image != null);

            Assert.Equal("12345", Station.Champ<Label>(fenetre, "lblNumeroPoste").Text);
            Assert.Equal("Version n° " + Application.ProductVersion, Station.Champ<Label>(fenetre, "lblVersion").Text);
            Assert.Equal("Internet", Station.Champ<string>(fenetre, "endPointPrioritaire"));
            // The tracker file holds exactly one line after start-up.
            Assert.Equal("Transfert en cours\n", File.ReadAllText("mouchard.txt"));
            Apollo.sde50.Select(1);
            // The table is reopened in work area 1 on the par_com index so Seek can land on the
            // first ENV row; the loop then collects each following ENV row.
            Apollo.sde50.Use("param.dbf", "verif", new[] { "par_com" });
            List<string> envois = new List<string>();
            for (Apollo.sde50.Seek("ENV"); Apollo.sde50.GetTrimString("CODE") == "ENV"; Apollo.sde50.Skip())
                envois.Add(Apollo.sde50.GetTrimString("PARAM1") + " " + Apollo.sde50.GetTrimString("PARAM2"));
            // Sorting makes the comparison independent of the order of the ENV rows in the table.
            Assert.Equal(new[] { "envoi/stock1.txt STOCK/stock1.txt", "envoi/stock2.txt STOCK/stock2.txt", "envoi/ventes.txt VENTES%.TXT" }, envois.OrderBy(e => e));
            fenetre.Close();
        }

        [Fact]
        public void UnNumeroDePosteTropCourtEstRefuse()
        {
            // A three-digit station number in param.txt is shorter than the accepted length.
            File.WriteAllText("param.txt", "123\n");
            string titre = null;
            // The error box opened inside the CtrlComWin32 constructor blocks in its own message
            // loop; this timer ticks in that loop, reads the box title and closes it, which lets
            // the constructor return.
            Timer minuterie = new Timer { Interval = 100, Enabled = true };
            minuterie.Tick += (sender, e) =>
            {
                Form boite = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (boite != null)
                {
                    titre = boite.Text;
                    boite.Close();
                }
            };

            CtrlComWin32 gestion = new CtrlComWin32("param.dbf", new Messages());

            minuterie.Dispose();
            Assert.Equal("Erreur", titre);
            // The rejected number is not kept.
            Assert.Null(gestion.parametresGlobaux.NumeroPoste);
        }

        /// <summary>
        /// Le programme lui-même, sur l'affichage des tests : xdotool valide la boîte d'erreur.
        /// </summary>
        [Fact]
        public void UneTableDeParametresAbsenteArreteLeProgramme()
        {
            // The real executable runs in a separate mono process, because stopping the program
            // must end a process and not the test run; absente.dbf is not in the station folder.
            using (Process programme = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Station.Programme, "ComWin32V2.exe") + "\" absente.dbf") { UseShellExecute = false }))
            {
                try
                {
                    // A command-line tool waits up to 30 seconds for a window titled Erreur,
                    // focuses it and presses Return to dismiss the error box.
                    Process.Start("timeout", "30 xdotool search --sync --name ^Erreur windowfocus --sync key Return").WaitForExit();
                    Assert.True(programme.WaitForExit(10000), "Le programme continue sans ses paramètres");
                }
                finally
                {
                    // Kills the program if it is still running, so a failed assertion leaves no
                    // process behind.
                    if (!programme.HasExited)
                        programme.Kill();
                }
            }
        }

        [Fact]
        public void LePointDAccesChoisiEnConfigurationEstCeluiDesTraitementsSuivants()
        {
            station.DemarrerService(Station.Intranet, Station.Internet);
            // Each pass saves a different preference through the settings window and checks that a
            // full AUTO run uses it, so the second pass shows the choice does not stay on the
            // first.
            foreach (string endPoint in new[] { "Internet", "Intranet" })
            {
                FrmParametres configuration = new FrmParametres("param.dbf");
                configuration.Show();
                Station.Champ<CheckBox>(configuration, "chkUtiliserPreference").Checked = true;
                Station.Champ<RadioButton>(configuration, "rb" + endPoint).Checked = true;
                Cliquer(configuration, "btnEnregistrer");
                // Reload picks up what FrmParametres saved before the next window reads the
                // settings.
                Settings.Default.Reload();
                // Deleting the log makes the Journal assertions see only this pass.
                File.Delete(Path.Combine(Station.Programme, "comwin32.log"));

                FrmCommunication fenetre = LancerAuto();
                // The AUTO window disposes itself when the run ends, and the test uses that as the
                // end of the transfer.
                Station.Attendre(() => fenetre.IsDisposed);

                Assert.Contains("Connexion n° 1 au service établie (" + endPoint + ").", station.Journal);
                Assert.Contains("Traitement terminé avec succès.", station.Journal);
            }
        }

        [Fact]
        public void LaConfigurationEnvoieLesJournauxAuService()
        {
            station.DemarrerService(Station.Intranet);
            FrmParametres configuration = new FrmParametres("param.dbf");
            configuration.Show();

            Cliquer(configuration, "btnEnvoiJournaux");

            // Journal is the assertion message, so a failure shows the service log.
            Assert.True(Station.Champ<Label>(configuration, "lblEtat").Text == "Journaux envoyés au service.", station.Journal);
            // The service stores the archive under a name built from station number 12345.
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(station.Service, "local_log_12345.zip")))
                Assert.Contains("mouchard.txt", zip.Entries.Select(e => e.FullName));
            configuration.Close();
        }

        [Fact]
        public void UnEchecEstReprisJusquAuNombreDeTentatives()
        {
            // postes.txt lists only 54321, so the service rejects this station and every attempt
            // fails.
            File.WriteAllText(Path.Combine(station.Service, "postes.txt"), "54321\n");
            station.DemarrerService(Station.Intranet);
            FrmCommunication fenetre = LancerAuto();
            ListView journal = Station.Champ<ListView>(fenetre, "lvJournal");
            Timer attente = Station.Champ<Timer>(fenetre, "tmrAttente");

            for (int tentative = 2; tentative <= 3; tentative++)
            {
                // Each failed attempt arms tmrAttente and raises NumeroConnexion; the loop waits
                // in turn for attempts 2 and 3.
                Station.Attendre(() => attente.Enabled && Station.Champ<CtrlComWin32>(fenetre, "gestionConnexion").parametresGlobaux.NumeroConnexion == tentative);
                // The retry is set 170 to 180 seconds ahead; setting heureReprise to now through
                // reflection makes the timer start the retry at once.
                Assert.InRange((Station.Champ<DateTime>(fenetre, "heureReprise") - DateTime.Now).TotalSeconds, 170, 180);
                typeof(FrmCommunication).GetField("heureReprise", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(fenetre, DateTime.Now);
            }
            Station.Attendre(() => journal.Items.Count > 0 && journal.Items[journal.Items.Count - 1].Text.StartsWith("Traitement en échec"));

            // After the third failure the timer stays off, and the last two journal lines are the
            // failed connection followed by the failure notice.
            Assert.False(attente.Enabled);
            Assert.Equal(3, journal.Items.Cast<ListViewItem>().Count(i => i.Text == "Numéro de poste inconnu.Veuillez contacter l'BELTEREX."));
            Assert.Equal("Echec connexion n° 3 au service.", journal.Items[journal.Items.Count - 2].Text);
            fenetre.Close();
        }

        [Fact]
        public void ArretFermeLaFenetreEtToutesLesTables()
        {
            FrmCommunication fenetre = new FrmCommunication("param.dbf", false);
            fenetre.Show();
            // A table opened by the test in another work area checks that Arret closes every
            // table, not only those of the window.
            Apollo.sde50.Select(2);
            Apollo.sde50.Use("param.dbf", "ouverte");

            Cliquer(fenetre, "btnArret");

            Assert.True(fenetre.IsDisposed);
            // A closed alias resolves to WorkArea.Zero.
            Assert.Equal(Apollo.WorkArea.Zero, (Apollo.WorkArea)"ouverte");
        }

        [Fact]
        public void AssistanceLanceLeProgrammeDAssistance()
        {
            // The assistance program writes this log in its working directory, so it is expected
            // in the program folder once the button has launched it.
            string trace = Path.Combine(Station.Programme, "TeamViewerQS.log");
            File.Delete(trace);
            station.DemarrerService(Station.Internet);
            FrmCommunication fenetre = new FrmCommunication("param.dbf", false);
            fenetre.Show();
            try
            {
                Cliquer(fenetre, "btnAssistance");
                Station.Attendre(() => File.Exists(trace));
            }
            finally
            {
                // pkill ends the assistance window, which otherwise stays open after the test.
                Process.Start("pkill", "-f TeamViewerQS.exe").WaitForExit();
                fenetre.Close();
            }
        }
    }
}
