/*
 * Runs CtrlComWin32.LancerConnexion directly, without a window, against a fresh Station and a
 * local service, then checks files on both sides and the rows of param.dbf. Lancer runs one whole
 * transfer with a worker that reports progress and returns the lines it listed. Code reopens the
 * table in work area 1 on the par_com index and returns PARAM1 of the first row with the given
 * code, or null if there is none, then closes the table so later runs can open it. The cases cover
 * a full run, a resumed reception, a refused FTP account and an unknown station.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace ComWin32V2.Tests
{
    public class TransfertTests
    {
        private static Messages Lancer(string endPoint)
        {
            Messages messages = new Messages();
            new CtrlComWin32("param.dbf", messages).LancerConnexion(new BackgroundWorker { WorkerReportsProgress = true }, endPoint);
            return messages;
        }

        private static string Code(string code)
        {
            Apollo.sde50.Select(1);
            Apollo.sde50.Use("param.dbf", "verif", new[] { "par_com" });
            string param1 = Apollo.sde50.Seek(code) ? Apollo.sde50.GetTrimString("PARAM1") : null;
            Apollo.sde50.Close();
            return param1;
        }

        [Fact]
        public void UnTraitementEnvoieExtraitEtRecoit()
        {
            using (Station station = new Station())
            {
                // demande.on is the file named by the LED row; its text must reach the departure
                // folder.
                File.WriteAllText("demande.on", "EXTRACTION");
                File.WriteAllText("envoi/urgent12345.txt", "urgent");
                Directory.CreateDirectory("mes.env");
                File.WriteAllText("mes.env/ancien.txt", "");
                // The PAR row names ftp.par as the FTP parameter file.
                File.Move("applic.on", "ftp.par");
                // The service offers version 99.0 with its archive, which the run must download
                // into the program folder.
                File.WriteAllLines(Path.Combine(station.Service, "miseajour.txt"), new[] { "99.0", "ComWin32V2_99.zip" });
                File.WriteAllText(Path.Combine(station.Service, "ComWin32V2_99.zip"), "mise à jour");
                // Each row is a code followed by up to three parameters; % in a name stands for
                // the station number, so VENTES%.TXT arrives as VENTES12345.TXT.
                Station.EcrireTable("param.dbf",
                    new[] { "DOS", "DEPART%", "travail", "ARRIVEE%" },
                    new[] { "CON", "open localhost" },
                    new[] { "PAR", "ftp.par" },
                    new[] { "MOU", "mouchard.txt", "Transfert en cours" },
                    new[] { "ENU", "envoi/urgent%.txt", "URGENT%.TXT" },
                    new[] { "ENV", "envoi/ventes.txt", "VENTES%.TXT" },
                    new[] { "JOC", "INTEGRER %" },
                    new[] { "ENZ", "envoi/photos/*.txt", "PHOTOS%.ZIP" },
                    new[] { "LED", "demande.on", "DEMANDE%.ON" },
                    new[] { "JOB", "EXTRAIRE %" },
                    new[] { "REC", "TARIFS.TXT", "recu/tarifs.txt", "OK%" },
                    new[] { "REZ", "CATALOGUE.ZIP", "recu" },
                    new[] { "REC", "NOUVEAUTÚS.TXT" });
                // The service holds the file named by the last REC row in the departure folder of
                // station 12345; the run must bring it back as NOUVEAUTéS.TXT.
                File.WriteAllText(Path.Combine(station.Service, "QDLS", "DEPART12345", "NOUVEAUTéS.TXT"), "nouveautés");
                station.DemarrerService(Station.Intranet);

                Messages messages = Lancer("Intranet");

                string arrivee = Path.Combine(station.Service, "QDLS", "ARRIVEE12345");
                Assert.Equal("mise à jour", File.ReadAllText(Path.Combine(Station.Programme, "ComWin32V2_99.zip")));
                // The run removes the old mes.env folder.
                Assert.False(Directory.Exists("mes.env"));
                Assert.Equal("urgent", File.ReadAllText(Path.Combine(arrivee, "URGENT12345.TXT")));
                Assert.False(File.Exists("envoi/urgent12345.txt"));
                Assert.Equal("ventes du jour\n", File.ReadAllText(Path.Combine(arrivee, "VENTES12345.TXT")));
                Assert.False(File.Exists("envoi/ventes.txt"));
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(arrivee, "PHOTOS12345.ZIP")))
                    Assert.Equal("photo1.txt", zip.Entries.Single().FullName);
                Assert.False(File.Exists("envoi/photos/photo1.txt"));
                Assert.Equal("EXTRACTION", File.ReadAllText(Path.Combine(station.Service, "QDLS", "DEPART12345", "DEMANDE12345.ON")));
                // Both job rows reach the service as remote commands with % replaced by 12345,
                // EXTRAIRE first.
                Assert.Equal("12345 RCMD EXTRAIRE 12345\n12345 RCMD INTEGRER 12345\n", File.ReadAllText(Path.Combine(station.Service, "commandes.txt")));
                // The run writes today's date at the start of PARAM1 in the DAT row.
                Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Code("DAT").Substring(0, 10));
                Assert.Equal("tarifs du jour\n", File.ReadAllText("recu/tarifs.txt"));
                Assert.Equal("catalogue\n", File.ReadAllText("catalogue.txt"));
                Assert.Equal("nouveautés", File.ReadAllText("NOUVEAUTéS.TXT"));
                // Rows that have been processed get their code reversed, ENV becoming VNE, JOB
                // BOJ, JOC COJ, REC CER and REZ ZER, so Code no longer finds them under the old
                // code.
                Assert.Null(Code("ENV"));
                Assert.Equal("envoi/ventes.txt", Code("VNE"));
                Assert.Equal("EXTRAIRE %", Code("BOJ"));
                Assert.Equal("INTEGRER %", Code("COJ"));
                // The tracker file is deleted at the end of a successful run.
                Assert.False(File.Exists("mouchard.txt"));
                Assert.Equal("TARIFS.TXT", Code("CER"));
                Assert.Equal("CATALOGUE.ZIP", Code("ZER"));
                Assert.Contains("Infos Réception des données terminée.", messages.Lignes);
            }
        }

        [Fact]
        public void UneReceptionInterrompueEstRepriseAuTraitementSuivant()
        {
            using (Station station = new Station())
            {
                // Without the recu folder, writing recu/tarifs.txt throws
                // DirectoryNotFoundException partway through the reception, and
                // fichierReceptionTmp is left set to mark the interrupted reception.
                Directory.Delete("recu", true);
                station.DemarrerService(Station.Intranet);
                CtrlComWin32 gestion = new CtrlComWin32("param.dbf", new Messages());
                BackgroundWorker travail = new BackgroundWorker { WorkerReportsProgress = true };
                Assert.Throws<DirectoryNotFoundException>(() => gestion.LancerConnexion(travail, "Intranet"));
                Assert.NotNull(gestion.fichierReceptionTmp);
                Directory.CreateDirectory("recu");

                // The same instance runs again once the folder exists; it completes the reception,
                // clears fichierReceptionTmp and leaves no REC_ files on the service.
                gestion.LancerConnexion(travail, "Intranet");

                Assert.Equal("tarifs du jour\n", File.ReadAllText("recu/tarifs.txt"));
                Assert.Equal("catalogue\n", File.ReadAllText("catalogue.txt"));
                Assert.Null(gestion.fichierReceptionTmp);
                Assert.Empty(Directory.GetFiles(station.Service, "REC_*"));
            }
        }

        [Fact]
        public void UnCompteFtpRefuseLaisseLesEnvoisAFaire()
        {
            using (Station station = new Station())
            {
                // The first line of applic.on is an account that the service refuses, as its log
                // shows.
                File.WriteAllText("applic.on", "PROFIL01\nautre\n");
                station.DemarrerService(Station.Intranet);
                Messages messages = new Messages();

                // The failure comes out of LancerConnexion as an Exception after the error line
                // has been listed.
                Assert.Throws<Exception>(() => new CtrlComWin32("param.dbf", messages).LancerConnexion(new BackgroundWorker { WorkerReportsProgress = true }, "Intranet"));

                Assert.Contains("Erreur L'envoi des fichiers sécurisés a échoué. Fichier présent sur le serveur.", messages.Lignes);
                Assert.Contains("Compte FTP refusé : PROFIL01", station.Journal);
                // Nothing was sent: the files remain, the ENV row keeps its code and the station
                // has no arrival folder.
                Assert.True(File.Exists("envoi/ventes.txt"));
                Assert.True(File.Exists("envoi/photos/photo1.txt"));
                Assert.Equal("envoi/ventes.txt", Code("ENV"));
                Assert.False(Directory.Exists(Path.Combine(station.Service, "QDLS", "ARRIVEE12345")));
            }
        }

        [Fact]
        public void UnPosteInconnuFaitEchouerLeTraitement()
        {
            using (Station station = new Station())
            {
                // Only 54321 is known, so 12345 is rejected and the run throws with the message
                // Erreur Traitement. while the files to send stay in place.
                File.WriteAllText(Path.Combine(station.Service, "postes.txt"), "54321\n");
                station.DemarrerService(Station.Intranet);
                Messages messages = new Messages();

                Exception erreur = Assert.Throws<Exception>(() => new CtrlComWin32("param.dbf", messages).LancerConnexion(new BackgroundWorker { WorkerReportsProgress = true }, "Intranet"));

                Assert.Equal("Erreur Traitement.", erreur.Message);
                Assert.Contains("Erreur Numéro de poste inconnu.Veuillez contacter l'BELTEREX.", messages.Lignes);
                Assert.True(File.Exists("envoi/ventes.txt"));
            }
        }
    }
}
