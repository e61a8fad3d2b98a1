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
                File.WriteAllText("demande.on", "EXTRACTION");
                Station.EcrireTable("param.dbf",
                    new[] { "DOS", "DEPART%", "travail", "ARRIVEE%" },
                    new[] { "CON", "open localhost" },
                    new[] { "ENV", "envoi/ventes.txt", "VENTES%.TXT" },
                    new[] { "ENZ", "envoi/photos/*.txt", "PHOTOS%.ZIP" },
                    new[] { "LED", "demande.on", "DEMANDE%.ON" },
                    new[] { "JOB", "EXTRAIRE %" },
                    new[] { "REC", "TARIFS.TXT", "recu/tarifs.txt", "OK%" },
                    new[] { "REZ", "CATALOGUE.ZIP", "recu" });
                station.DemarrerService(Station.Intranet);

                Messages messages = Lancer("Intranet");

                string arrivee = Path.Combine(station.Service, "QDLS", "ARRIVEE12345");
                Assert.Equal("ventes du jour\n", File.ReadAllText(Path.Combine(arrivee, "VENTES12345.TXT")));
                Assert.False(File.Exists("envoi/ventes.txt"));
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(arrivee, "PHOTOS12345.ZIP")))
                    Assert.Equal("photo1.txt", zip.Entries.Single().FullName);
                Assert.False(File.Exists("envoi/photos/photo1.txt"));
                Assert.Equal("EXTRACTION", File.ReadAllText(Path.Combine(station.Service, "QDLS", "DEPART12345", "DEMANDE12345.ON")));
                Assert.Equal("12345 RCMD EXTRAIRE 12345\n", File.ReadAllText(Path.Combine(station.Service, "commandes.txt")));
                Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Code("DAT").Substring(0, 10));
                Assert.Equal("tarifs du jour\n", File.ReadAllText("recu/tarifs.txt"));
                Assert.Equal("catalogue\n", File.ReadAllText("catalogue.txt"));
                Assert.Null(Code("ENV"));
                Assert.Equal("envoi/ventes.txt", Code("VNE"));
                Assert.Equal("EXTRAIRE %", Code("BOJ"));
                Assert.Equal("TARIFS.TXT", Code("CER"));
                Assert.Equal("CATALOGUE.ZIP", Code("ZER"));
                Assert.Contains("Infos Réception des données terminée.", messages.Lignes);
            }
        }

        [Fact]
        public void UnPosteInconnuFaitEchouerLeTraitement()
        {
            using (Station station = new Station())
            {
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
