/*
 * Checks the Modem dial-up class against RAS functions that keep entries in rasphone.pbk under the
 * application data folder and record the active connection in rasconn.txt beside it, as entry
 * name, number and user joined by semicolons. The constructor deletes both files, so each test
 * starts with no entries and no line up; Dispose deletes only the connection record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RasManager;
using Xunit;

namespace ComWin32V2.Tests
{
    public class ModemTests : IDisposable
    {
        private static readonly string repertoire = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "rasphone.pbk");
        private static readonly string connexion = Path.Combine(Path.GetDirectoryName(repertoire), "rasconn.txt");

        public ModemTests()
        {
            File.Delete(repertoire);
            File.Delete(connexion);
        }

        public void Dispose()
        {
            File.Delete(connexion);
        }

        [Fact]
        public void ConnexionComposeLeNumeroDeLEntreeCreeeEtDeconnexionRaccroche()
        {
            Modem modem = new Modem();
            modem.CreerRas();

            modem.Connexion("BELTEREX STANDARD", "poste12345", "secret");
            // CreerRas created the standard entry with this number; the record holds entry, number
            // and user but not the password.
            Assert.Equal("BELTEREX STANDARD;0,0100000000;poste12345", File.ReadAllText(connexion));
            // A second Modem instance does not hang up the line the first one dialed; only the
            // instance that dialed removes rasconn.txt.
            new Modem().Deconnexion();
            Assert.True(File.Exists(connexion));
            modem.Deconnexion();
            Assert.False(File.Exists(connexion));
        }

        [Fact]
        public void CreerRasGardeUneEntreeExistante()
        {
            // An entry saved beforehand with its own number is kept by CreerRas, as the dialed
            // number shows.
            Ras.RasEntry.SetEntry(new Ras.RasEntry("BELTEREX MITATRA", "0299999999", "modem", null));
            Modem modem = new Modem();
            modem.CreerRas();

            modem.Connexion("BELTEREX MITATRA", "poste12345", "secret");
            Assert.Equal("BELTEREX MITATRA;0299999999;poste12345", File.ReadAllText(connexion));
        }

        [Fact]
        public void UneEntreeInconnueLeveUneException()
        {
            new Modem().CreerRas();
            Assert.Throws<Exception>(() => new Modem().Connexion("INCONNUE", "poste12345", "secret"));
            // The failed dial leaves no connection record.
            Assert.False(File.Exists(connexion));
        }

        [Fact]
        public void UneErreurDeConnexionParvientAModemError()
        {
            Modem modem = new Modem();
            modem.CreerRas();
            List<string> erreurs = new List<string>();
            modem.Error += (sender, e) => erreurs.Add(e.ErrorCode + " " + e.ErrorMessage);

            // Dialing again while a line is up fails without throwing: code 602 reaches Error, and
            // the first connection stays recorded.
            modem.Connexion("BELTEREX MITATRA", "poste12345", "secret");
            modem.Connexion("BELTEREX STANDARD", "poste12345", "secret");

            Assert.Equal(new[] { "602 Le port est déjà ouvert." }, erreurs);
            Assert.StartsWith("BELTEREX MITATRA;", File.ReadAllText(connexion));
        }
    }
}
