using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Zip;
using ComWin32V2.Properties;
using ComWin32V2.ServiceComWin32;

namespace ComWin32V2
{
    class CtrlComWin32
    {
        #region Constantes
        /// <summary>
        /// Alias under which every method opens the parameter table; the Index and Use calls must
        /// name the same alias.
        /// </summary>
        const string ALIAS_PARCOM = "par_com";
        const string RAS_BELTEREX_SOUAL = "BELTEREX SOUAL";
        const string RAS_BELTEREX_STANDARD = "BELTEREX STANDARD";
        const string RAS_NUMERO_TELEPHONE = "0800000000";
        /// <summary>
        /// Relative name, so it is resolved against the current directory and not the executable's
        /// folder.
        /// </summary>
        const string FIC_PARAM = "param.txt";
        const string LOG_ASSISTANCE_INTRANET = "AssitanceIntranet.exe";
        const string LOG_ASSISTANCE_INTERNET = "TeamViewerQS.exe";
        /// <summary>
        /// Read line by line in lectureParametres: the first line becomes ProfilFTP and the second
        /// becomes MotDePasseFTP.
        /// </summary>
        const string FIC_APPLIC = "applic.on";
        /// <summary>
        /// Suffix of the per-row ENZ archives. envoiGroupé prefixes it with "ENZ" and an ordinal,
        /// giving ENZ0gzip.zip, ENZ1gzip.zip and so on, and rebuilds the same names after sending
        /// to match the results.
        /// </summary>
        const string FIC_ZIP = "gzip.zip";
        /// <summary>
        /// Combined with "REC_" and the station number to name the reception marker file beside the
        /// executable; station 12345 gives REC_12345_tmp_fic_srv_.txt.
        /// </summary>
        const string FIC_TMP_SRV = "_tmp_fic_srv_.txt";
        /// <summary>
        /// Formatted with the station number in envoiJournaux; station 12345 gives
        /// local_log_12345.zip.
        /// </summary>
        const string FIC_LOCAL_LOG = "local_log_{0}.zip";
        /// <summary>
        /// Staging folder where archive entries are extracted before being moved to their
        /// destination. receptionGroupé empties it before each analysis.
        /// </summary>
        const string DOSSIER_RECEPTION_TEMP = "c:\\com_ars\\ReceptionTemporaire\\";
        #endregion

        #region Attributs
        /// <summary>
        /// Shared settings passed to every ServiceManager and LogManager call. Several fields
        /// (TypeConnexion, NumeroConnexion) are also written during a session.
        /// </summary>
        internal Parametres parametresGlobaux;
        private string fichierParametre;
        /// <summary>
        /// Starts as "Intranet" and is overwritten by etablirConnexionService and by both
        /// connectivity tests. Every ServiceManager created afterwards uses whatever endpoint was
        /// chosen last.
        /// </summary>
        private string endPointName = "Intranet";
        private IMessage message;
        /// <summary>
        /// Assigned only in LancerConnexion. traitements and modem_Error call it without a null
        /// check, so they need a prior LancerConnexion call.
        /// </summary>
        private BackgroundWorker bwTravail;

        #endregion

        #region Getters/Setters
        public string EndPointName
        {
            get { return endPointName; }
        }

        private string _fichierReceptionTmp;
        /// <summary>
        /// Every assignment first deletes the marker file REC_&lt;station&gt;_tmp_fic_srv_.txt
        /// beside the executable. A non-null value then rewrites it with one line, for example
        /// station 12345 and value "abc" give "12345 - abc". The setter reads NumeroPoste, so it
        /// needs the constructor to have run.
        /// </summary>
        public string fichierReceptionTmp
        {
            get { return _fichierReceptionTmp; }
            set 
            {

                string nomFic = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "REC_"+parametresGlobaux.NumeroPoste + FIC_TMP_SRV);
                if (value==null)
                {
                    if (File.Exists(nomFic))
                    {
                        File.Delete(nomFic);
                    }
                }
                else
                {
                    if (File.Exists(nomFic))
                    {
                        File.Delete(nomFic);
                    }
                    using (StreamWriter sw = File.CreateText(nomFic))
                    {
                        sw.WriteLine(parametresGlobaux.NumeroPoste + " - " + value);
                    }
                }
                _fichierReceptionTmp = value; 
            }
        }

        /// <summary>
        /// Stays false until extraction has sent the request file and stamped the DAT row. It is
        /// then handed to both reception calls in receptionGroupé.
        /// </summary>
        private bool attenteREC = false;


        #endregion

        #region Constructeurs
        /// <summary>
        /// The defaults are set before lectureParametres so that values read from files can
        /// override them (Racine, Trace). Trace can be switched on by param.txt but not off,
        /// because the file only ever assigns true.
        /// </summary>
        public CtrlComWin32(string fichierParametre, IMessage message)
        {
            this.message = message;
            this.fichierParametre = fichierParametre;
            // The same call is repeated at the start of each step that reopens the table.
            Apollo.sde50.SetDeleted(true);
            parametresGlobaux = new Parametres();
            parametresGlobaux.NomRas = RAS_BELTEREX_SOUAL;
            parametresGlobaux.NomRasStandard = RAS_BELTEREX_STANDARD;
            parametresGlobaux.Reseau = false;
            parametresGlobaux.Racine = "/QDLS/";
            parametresGlobaux.ModePassif = true;
            parametresGlobaux.Trace = Settings.Default.Trace;
            lectureParametres(fichierParametre);
            parametresGlobaux.NomApplication = ParentProcess.nomApplication();
        }
        #endregion

        /// <summary>
        /// Reads param.txt for modem credentials, Racine, Trace and the station number, then reads
        /// the table named by fichierParametre. If param.txt or applic.on is missing, it shows an
        /// error and exits the process. A station string shorter than five characters returns
        /// early, leaving the folders, FTP profile and server address unset.
        /// </summary>
        private void lectureParametres(string fichierParametre)
        {
            if (!File.Exists(FIC_PARAM))
            {
                MessageBox.Show(string.Format("Le fichier de paramètre est absent ({0}))", FIC_PARAM), "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            string ligne;
            string chaineNumeroPoste = "";
            using (StreamReader objFichier = new StreamReader(FIC_PARAM))
            {
                while ((ligne = objFichier.ReadLine()) != null)
                {
                    // Tracks the last line that is neither empty nor only character 26. For lines
                    // "trace=oui" then "12345ABC", the station string ends as "12345ABC" and
                    // NumeroPoste becomes "12345".
                    if (ligne != ((char)26).ToString() && ligne != "")
                    {
                        chaineNumeroPoste = ligne;
                    }
                    // The whole line is lower-cased before splitting, so values such as the modem
                    // password are stored in lower case. Only the four known keys read valeurs[1].
                    string[] valeurs = ligne.ToLower().Split('=');
                    switch (valeurs[0])
                    {
                        case "motdepassemodem":
                            parametresGlobaux.MotDePasseModem = valeurs[1];
                            break;
                        case "utilisateurmodem":
                            parametresGlobaux.UtilisateurModem = valeurs[1];
                            break;
                        case "racine":
                            parametresGlobaux.Racine = valeurs[1];
                            break;
                        case "trace":
                            if (valeurs[1].ToLower() == "oui")
                            {
                                parametresGlobaux.Trace = true;
                            }
                            break;
                    }
                }
            }
            // Only the first five characters are kept, so "12345-POSTE" gives "12345".
            if (chaineNumeroPoste.Length >= 5)
            {
                parametresGlobaux.NumeroPoste = chaineNumeroPoste.Substring(0, 5);
            }
            else
            {
                MessageBox.Show("Numéro de poste invalide dans le fichier paramètre.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The table is indexed on CODE so that Seek lands on the first row of a code and the
            // rows of one code sit together. All the "while CODE == x" loops below rely on this.
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM);
            Apollo.sde50.Index(ALIAS_PARCOM, "CODE");
            // The DOS row supplies three folders. PARAM1 (DossierSource) is used for reception and
            // extraction, PARAM3 (DossierCible) for sending and the post-send command, and PARAM2
            // (DossierTravail) as the default folder for wildcard reception.
            if (Apollo.sde50.Seek("DOS"))
            {
                parametresGlobaux.DossierSource = Apollo.sde50.GetString("PARAM1").TrimEnd();
                parametresGlobaux.DossierCible = Apollo.sde50.GetString("PARAM3").TrimEnd();
                parametresGlobaux.DossierTravail = Apollo.sde50.GetString("PARAM2").TrimEnd();
            }

            //déplacement des codes jokers en fin de fichier.
            TraiterCaracteresJoker("ENV");
            TraiterCaracteresJoker("ENI");

            //suppression des répertoires de travail
            if (Directory.Exists("mes.env"))
                Directory.Delete("mes.env", true);
            // Both folders are resolved against the current directory and removed recursively with
            // their contents.
            if (Directory.Exists("mes.rec"))
                Directory.Delete("mes.rec", true);



            //Initialisation du fichier mouchard
            if (Apollo.sde50.Seek("MOU"))
            {
                // Overwrites the file named in the MOU row's PARAM1 with the single line held in
                // PARAM2. miseAJourMouchard deletes that file after a fully successful session.
                using (StreamWriter file = new StreamWriter(Apollo.sde50.GetString("PARAM1").TrimEnd()))
                {
                    file.WriteLine(Apollo.sde50.GetString("PARAM2").TrimEnd());
                }
            }
            //Initialisation du nombre de connexion.
            parametresGlobaux.NumeroConnexion = 1;

            // contrôle et transfert du fichier de paramètre du modem
            if (Apollo.sde50.Seek("PAR"))
            {

                // The PAR row names the source of applic.on. That file is copied over applic.on
                // unless PARAM1 already names applic.on (compared case-insensitively). A missing
                // source exits the process.
                if (File.Exists(Apollo.sde50.GetString("PARAM1").TrimEnd()))
                {
                    if (Apollo.sde50.GetString("PARAM1").TrimEnd().ToLower() != FIC_APPLIC.ToLower())
                    {
                        File.Copy(Apollo.sde50.GetString("PARAM1").TrimEnd(), FIC_APPLIC, true);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Le fichier de paramètre est absent ({0}))", Apollo.sde50.GetString("PARAM1").TrimEnd()), "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
            }
            // applic.on is required whether or not a PAR row exists.
            if (!File.Exists(FIC_APPLIC))
            {
                MessageBox.Show(string.Format("Le fichier de paramètre est absent ({0}))", FIC_APPLIC), "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);

            }

            // A file with fewer than two lines leaves the missing values null.
            using (StreamReader lecteur = new StreamReader(FIC_APPLIC))
            {
                parametresGlobaux.ProfilFTP = lecteur.ReadLine();
                parametresGlobaux.MotDePasseFTP = lecteur.ReadLine();

            }

            // contrôle de l'adresse du serveur ftp.
            if (Apollo.sde50.Seek("CON"))
            {
                // Scans every CON row. A PARAM1 starting with "open" in any case sets the server
                // address to the text after its fifth character, so "open ftp.host  " gives
                // "ftp.host". The last such row wins. PARAM1 must be at least four characters long
                // for Substring(0, 4).
                while (Apollo.sde50.GetString("CODE").TrimEnd() == "CON")
                {
                    if (Apollo.sde50.GetString("PARAM1").Substring(0, 4).ToLower() == "open")
                    {
                        parametresGlobaux.AdresseServeurFTP = Apollo.sde50.GetString("PARAM1").Substring(5).TrimEnd();
                    }

                    Apollo.sde50.Skip();
                }
            }


            // The table is closed here; each later step reopens it with Use.
            Apollo.sde50.Close();

        }
        /// <summary>
        /// Expands wildcard rows of one code. A row whose PARAM1 contains '*' is deleted and
        /// replaced by one appended row per matching file. Example: PARAM1 "C:\out\%\*.txt" for
        /// station 12345 with a.txt and b.txt present gives rows "C:\out\12345\a.txt" and
        /// "C:\out\12345\b.txt", with PARAM2 set to the target folder plus each file name and
        /// PARAM3 carried over. After appending, Seek returns to the first row of the code and the
        /// scan restarts; the new rows hold concrete paths, so they take the Skip branch.
        /// </summary>
        private void TraiterCaracteresJoker(string codeFichier)
        {
            if (Apollo.sde50.Seek(codeFichier))
            {
                while (Apollo.sde50.GetString("CODE").TrimEnd() == codeFichier)
                {
                    if (Apollo.sde50.GetString("PARAM1").IndexOf("*") != -1)
                    {
                        // The fields are read after the row is marked deleted; the current record
                        // stays positioned, so the reads still use its values.
                        Apollo.sde50.Delete();
                        string fichierSource = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                        string fichierCible = convertirNumeroPoste(Apollo.sde50.GetString("PARAM2").TrimEnd());
                        string fichierCibleServeur = convertirNumeroPoste(Apollo.sde50.GetString("PARAM3").TrimEnd());
                        // The pattern is split into folder and file mask, so the wildcard only
                        // works in the file-name part.
                        foreach (string nomFichier in Directory.GetFiles(Path.GetDirectoryName(fichierSource), Path.GetFileName(fichierSource)))
                        {
                            Apollo.sde50.AppendBlank();
                            Apollo.sde50.Replace("CODE", codeFichier);
                            Apollo.sde50.Replace("PARAM1", nomFichier);
                            Apollo.sde50.Replace("PARAM2", Path.Combine(fichierCible, Path.GetFileName(nomFichier)));
                            Apollo.sde50.Replace("PARAM3", fichierCibleServeur);
                            Apollo.sde50.Commit();
                        }
                        Apollo.sde50.Seek(codeFichier);
                    }
                    else
                    {
                        Apollo.sde50.Skip();
                    }
                    if (Apollo.sde50.Eof())
                        break;
                }
            }
        }
        /// <summary>
        /// Replaces every '%' with the station number, replaces a fixed two-character sequence with
        /// é, and trims trailing blanks. For station 12345, "/QDLS/%/IN " becomes "/QDLS/12345/IN".
        /// </summary>
        private string convertirNumeroPoste(string chaine)
        {
            return chaine.Replace("%", parametresGlobaux.NumeroPoste).Replace("Ã©", "é").TrimEnd();
        }

        #region Connexion/Traitement
        /// <summary>
        /// Stores the worker, connects with the preferred endpoint, then runs traitements. Any
        /// failure is reported, logged, traced and rethrown. The exception messages "Service
        /// indisponible." and "Erreur Traitement." drive the message chosen in the catch block.
        /// </summary>
        public void LancerConnexion(BackgroundWorker bw, string endPointPrioritaire)
        {
            bwTravail = bw;
            try
            {
                LogManager.Trace("LancerConnexion", "Préparation à la connexion", parametresGlobaux);
                LogManager.Trace("LancerConnexion", "Gestionnaire d'erreur Modem Actif", parametresGlobaux);
                if (etablirConnexionService(endPointPrioritaire) == true)
                {
                    LogManager.Trace("LancerConnexion", "Connexion établie", parametresGlobaux);
                    message.Encours("Service en ligne.");
                    message.Liste("Connexion n° " + parametresGlobaux.NumeroConnexion.ToString() + " au service établie (" + endPointName + ").",TypeMessage.Icone.Infos);
                    if (!traitements())
                    {
                        throw new Exception("Erreur Traitement.");
                    }
                }
                else
                {
                    LogManager.Trace("LancerConnexion", "Service indisponible", parametresGlobaux);
                    throw new Exception("Service indisponible.");
                }
            }
            catch (Exception ex)
            {
                // With NumeroConnexion 1 and NombreConnexionMaxi 3, a processing failure shows the
                // "retry soon" warning. On the last attempt, or when the service is unreachable,
                // the failure message with the attempt number is shown. NumeroConnexion is only
                // read here.
                if (ex.Message == "Erreur Traitement." && parametresGlobaux.NumeroConnexion != parametresGlobaux.NombreConnexionMaxi)
                    message.Liste("Reprise de la connexion dans quelques instants. Veuillez patienter.",TypeMessage.Icone.Avertissement);
                else
                    message.Liste("Echec connexion n° " + parametresGlobaux.NumeroConnexion.ToString() + " au service.",TypeMessage.Icone.Erreur);

                LogManager.Log(ex.Message, parametresGlobaux);
                LogManager.Trace("LancerConnexion", ex.Message + "\r\n" + ex.StackTrace, parametresGlobaux);
                throw ex;
            }
        }

        /// <summary>
        /// Connects without a preferred endpoint, so Internet is tried first. It then starts the
        /// remote-help executable from the executable's folder. If that exact file is absent, it
        /// tries each file matching its base name followed by "*.exe" and stops at the first launch
        /// that does not throw. Only the last candidate's failure is rethrown, and an empty
        /// candidate list launches nothing without raising an error.
        /// </summary>
        public void DemanderAssistance()
        {
            try
            {
                LogManager.Trace("DemanderAssistance", "Préparation à la connexion", parametresGlobaux);
                LogManager.Trace("DemanderAssistance", "Gestionnaire d'erreur Modem Actif", parametresGlobaux);
                if (etablirConnexionService("") == true)
                {
                    LogManager.Trace("DemanderAssistance", "Connexion établie", parametresGlobaux);
                    string logAssistance = LOG_ASSISTANCE_INTERNET;
                    if (File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), logAssistance)))
                    {
                        ProgrammeManager.ExecuterProgramme(logAssistance, Path.GetDirectoryName(Application.ExecutablePath), false);
                    }
                    else
                    {
                        string[] fichiers = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), Path.GetFileNameWithoutExtension(logAssistance)+"*.exe");
                        foreach(var fichier in fichiers)
                        {
                            try
                            {
                                ProgrammeManager.ExecuterProgramme(fichier, Path.GetDirectoryName(Application.ExecutablePath), false);
                                break;
                            }
                            catch { if (fichier == fichiers.Last()) throw; }
                        }
                    }
                }
                else
                {
                    LogManager.Trace("DemanderAssistance", "Service indisponible", parametresGlobaux);
                    throw new Exception("Service indisponible.");
                }
            }
            catch (Exception ex)
            {
                LogManager.Trace("DemanderAssistance", ex.Message + "\r\n" + ex.StackTrace, parametresGlobaux);
                throw;
            }
        }

        /// <summary>
        /// Reports the modem error and asks the worker to cancel; bwTravail must already be set by
        /// LancerConnexion.
        /// </summary>
        void modem_Error(object sender, Ras.RasErrorEventArgs e)
        {
            message.Liste("Erreur modem : " + e.ErrorCode + " - " + e.ErrorMessage,TypeMessage.Icone.Erreur);
            bwTravail.CancelAsync();
        }

        /// <summary>
        /// Returns the result of etablirConnexionService(""), which also sets endPointName and
        /// TypeConnexion as a side effect. Exceptions pass through unchanged.
        /// </summary>
        public bool TesterConnexion()
        {
            bool testOk = false;
            try
            {
                if (true== etablirConnexionService(""))
                    testOk = true;
                else
                    testOk = false;
                
            }
            catch { throw; }
            return testOk;
        }

        /// <summary>
        /// Runs the session steps in a fixed order and stops at the first one that returns false,
        /// skipping the rest. Failures in envoiInfos and miseAJourClient are only traced and never
        /// stop the run. The progress total goes 14, 28, 42, 56, 70, 84, with ReportProgress(0)
        /// after each update. miseAJourMouchard runs only after reception succeeds.
        /// </summary>
        private bool traitements()
        {
            #region Envoi des informations.
            string plateforme = Environment.OSVersion.Platform.ToString();
            string servicePack = Environment.OSVersion.ServicePack;
            string versionOs = Environment.OSVersion.VersionString;
            string typeOs = Environment.Is64BitOperatingSystem ? "64" : "32";
            string resolution = Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
            string netVersion = Environment.Version.ToString();
            string netVersionInstallee = FrameworkManager.GetVersionFromRegistry();
            string versionLogiciel = Application.ProductVersion;
            envoiInfos(parametresGlobaux.NumeroPoste, plateforme, servicePack, versionOs, typeOs, resolution, netVersion, netVersionInstallee, versionLogiciel);
            #endregion
            #region Vérification de la mise à jour du client ?

            message.ProgessionTotale(14);
            bwTravail.ReportProgress(0);
            message.Encours("Recherche mise à jour client...");
            miseAJourClient();
            #endregion
            #region Contrôle du numéro de poste.

            message.Encours("Vérification du numéro de poste...");

            // An unknown station stops the session before any file is sent or received.
            if (!existePoste(parametresGlobaux.NumeroPoste))
            {
                return false;
            }
            #endregion
            #region Envoi des fichiers prioritaires

            message.ProgessionTotale(28);
            bwTravail.ReportProgress(0);
            message.Encours("Envoi données prioritaires...");
            // ENU rows go in their own batch before the extraction request, so they are sent even
            // when a later step fails.
            if (!envoiGroupé(new List<string>() { "ENU" }))
            {
                return false;
            }
            #endregion
            #region extraction
            // extraction sets attenteREC, which the reception step reads later, so it must run
            // before receptionGroupé.
            message.ProgessionTotale(42);
            bwTravail.ReportProgress(0);
            message.Encours("Envoi des demandes");

            // extraction d'un fichier depuis les données du Cteur
            if (!extraction())
            {
                return false;
            }
            #endregion
            #region Envoi des fichiers
            message.ProgessionTotale(56);
            bwTravail.ReportProgress(0);
            message.Encours("Préparation des fichiers à envoyer ...");

            // The order of this list sets the order in which rows are queued into the batch.
            if (!envoiGroupé(new List<string>() { "ENZ", "ENI", "ENV" }))
            {
                return false;
            }
            #endregion
            #region Traitement après envoi
            message.ProgessionTotale(70);
            bwTravail.ReportProgress(0);

            // Traitement sur le serveur après envoi.
            message.Encours("Traitement site distant...");

            if (!traitementApresEnvoi())
            {
                return false;
            }
            #endregion
            #region Réception des fichiers
            message.ProgessionTotale(84);
            bwTravail.ReportProgress(0);

            message.Encours("Attente fin préparation fichier(s) sur site distant et réception données ...");
            // Returns false while any REC, REZ, REF or REX row keeps its original code, which
            // happens when the remote side has not yet delivered everything.
            if (!receptionGroupé(new List<string>() { "REC", "REZ", "REF", "REX" }))
            {
                return false;
            }
            #endregion
            bwTravail.ReportProgress(0);
            miseAJourMouchard();

            return true;
        }

        /// <summary>
        /// Pass one walks each code's rows. Existing files are queued into one batch (ENZ rows zip
        /// their matching files first), queued rows are parked under ZZZ, and rows whose source is
        /// missing get the reversed code; the parked rows are then restored. After the batch is
        /// sent, pass two matches each row with the returned results by code and PARAM1. A result
        /// with Traiter set reverses the row's code and may delete the local source; otherwise the
        /// row keeps its code. Any row still holding a send code at the end closes the table and
        /// returns false.
        /// </summary>
        private bool envoiGroupé(List<string> codesEnvoi)
        {
            int noEnz = 0;
            bool envoiPrevu = false;
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);

            // Traitement des fichiers à envoyer.
            Apollo.sde50.SetDeleted(true);
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM, new[] { ALIAS_PARCOM });
            foreach (string codeEnvoi in codesEnvoi)
            {
                // Parking queued rows under ZZZ takes them out of the code's group, so the next
                // Seek(codeEnvoi) lands on the next unprocessed row. They are restored afterwards
                // so that pass two finds them again.
                string codeTemp = "ZZZ";

                // For example, "ENV" becomes "VNE" and "ENU" becomes "UNE".
                string codeEnvoiRenverser = renverserCode(codeEnvoi);
                Apollo.sde50.GoTop();
                if (Apollo.sde50.Seek(codeEnvoi))
                {
                    // Correction du numéro de poste dans les chemins des fichiers
                    while (Apollo.sde50.GetString("CODE").TrimEnd() == codeEnvoi)
                    {
                        string ficSrc = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                        string[] listeFichier = null;
                        bool fichierEnErreur = false;
                        // For ENZ, PARAM1 may be a '*' or '?' pattern; existeFichierLocal expands
                        // it, and the row is processed when at least one file matches.
                        if (codeEnvoi == "ENZ")
                            fichierEnErreur = existeFichierLocal(ficSrc, out listeFichier);
                        if (File.Exists(ficSrc) || (codeEnvoi == "ENZ" && fichierEnErreur == true))
                        {
                            service.DossierFtp = convertirNumeroPoste(parametresGlobaux.Racine + parametresGlobaux.DossierCible);
                            if (codeEnvoi == "ENZ")
                            {
                                // noEnz advances once per queued ENZ row, so the first one gives
                                // ENZ0gzip.zip and the next gives ENZ1gzip.zip. Pass two rebuilds
                                // the same names in the same row order.
                                string ficZip = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ENZ" + noEnz.ToString() + FIC_ZIP);
                                noEnz += 1;
                                LogManager.Trace("envoiGroupé", "Traite ENZ fichier : " + ficSrc + "Nombre =" + listeFichier.Length.ToString(), parametresGlobaux);
                                if (listeFichier != null && listeFichier.Length > 0)
                                {
                                    C1ZipFile zip = new C1ZipFile();
                                    if (listeFichier.Length > 0)
                                    {
                                        zip.Create(ficZip);
                                        zip.Entries.Add(listeFichier);
                                        var parm1 = ficZip;
                                        var parm2 = convertirNumeroPoste(Apollo.sde50.GetString("PARAM2").TrimEnd());
                                        var parm3 = convertirNumeroPoste(Apollo.sde50.GetString("PARAM3").TrimEnd());
                                        // For ENZ, the archive path is queued in place of the
                                        // pattern, so the service result carries the archive path
                                        // in Param1.
                                        service.AjouterElementGroupé(codeEnvoi, parm1, parm2, parm3, parm1, true);
                                    }
                                }

                            }
                            else
                            {
                                var parm1 = ficSrc;
                                var parm2 = convertirNumeroPoste(Apollo.sde50.GetString("PARAM2").TrimEnd());
                                var parm3 = convertirNumeroPoste(Apollo.sde50.GetString("PARAM3").TrimEnd());
                                service.AjouterElementGroupé(codeEnvoi, parm1, parm2, parm3, parm1, true);
                            }
                            envoiPrevu = true;
                            Apollo.sde50.Replace("CODE", codeTemp);
                            Apollo.sde50.Seek(codeEnvoi);
                        }
                        else
                        {
                            // A missing source file reverses the row's code without sending
                            // anything. The row leaves the group, so it does not cause the final
                            // check to fail.
                            Apollo.sde50.Replace("CODE", codeEnvoiRenverser);
                            Apollo.sde50.Seek(codeEnvoi);
                        }
                    }
                    Apollo.sde50.GoTop();
                    // On remet le code normal pour rester cohérent avec la nouvelle procédure.

                    if (Apollo.sde50.Seek(codeTemp))
                    {
                        while (Apollo.sde50.GetString("CODE").TrimEnd() == codeTemp)
                        {
                            Apollo.sde50.Replace("CODE", codeEnvoi);
                            Apollo.sde50.Seek(codeTemp);
                        }
                    }
                }

            }
            // Si aucun fichier n'est à envoyer, pas de traitement
            if (envoiPrevu)
            {
                message.Encours("Envoi données ...");
                // Returns one entry per queued item with its Code, Param1 and Traiter flag, which
                // pass two uses to decide each row's outcome.
                ComWin32V2.ServiceComWin32.parametres[] parms = service.EnvoiFichierGroupé();
                noEnz = 0;
                foreach (string codeEnvoi in codesEnvoi)
                {
                    string codeEnvoiRenverser = renverserCode(codeEnvoi);
                    Apollo.sde50.GoTop();
                    if (Apollo.sde50.Seek(codeEnvoi))
                    {
                        while (Apollo.sde50.GetString("CODE").TrimEnd() == codeEnvoi)
                        {
                            // Both sides go through convertirNumeroPoste before comparing. A
                            // result with a null Code means that no entry matched this row.
                            var retour = parms.FirstOrDefault(x => x.Code == codeEnvoi && convertirNumeroPoste(x.Param1) == convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd()));
                            if (retour.Code != null)
                            {
                                if (retour.Traiter)
                                {
                                    string ficSrc = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                                    string param3 = Apollo.sde50.GetString("PARAM3").TrimEnd();
                                    Apollo.sde50.Replace("CODE", codeEnvoiRenverser);
                                    Apollo.sde50.Seek(codeEnvoi);
                                    // Deletion rules after a confirmed send: ENV and ENU delete
                                    // their source only when PARAM3 is empty. ENI also deletes it
                                    // when PARAM3 contains '%'. ENZ expands the pattern again and
                                    // deletes every matching file under the same PARAM3 rule.
                                    if ((codeEnvoi == "ENV" || codeEnvoi == "ENU") && param3 == "")
                                    {
                                        //on supprime le fichier envoyé.
                                        File.Delete(retour.Param1);
                                    }
                                    else if (codeEnvoi == "ENI" && (param3 == "" || param3.IndexOf("%") != -1))
                                    {
                                        File.Delete(retour.Param1);
                                    }
                                    else if (codeEnvoi == "ENZ" && (param3 == "" || param3.IndexOf("%") != -1))
                                    {
                                        string[] fichiers = null;
                                        if (existeFichierLocal(ficSrc, out fichiers))
                                        {
                                            foreach (string fichier in fichiers)
                                            {
                                                File.Delete(fichier);
                                            }
                                        }
                                    }
                                }
                                else
                                    Apollo.sde50.Skip();
                            }
                            else
                            {
                                // An ENZ row does not match by PARAM1, because the queued Param1
                                // was the archive path. It is matched by the rebuilt archive name
                                // instead. Rows with a missing source were already reversed in
                                // pass one, so only queued ENZ rows reach here and the ordinal
                                // stays aligned.
                                if (codeEnvoi == "ENZ")
                                {
                                    string fichierZip = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ENZ" + noEnz.ToString() + FIC_ZIP);
                                    retour = parms.FirstOrDefault(x => x.Code == codeEnvoi && convertirNumeroPoste(x.Param1) == fichierZip);
                                    noEnz += 1;
                                    if (retour.Code != null)
                                    {
                                        if (retour.Traiter)
                                        {
                                            string ficSrc = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                                            string param3 = Apollo.sde50.GetString("PARAM3").TrimEnd();
                                            Apollo.sde50.Replace("CODE", codeEnvoiRenverser);
                                            Apollo.sde50.Seek(codeEnvoi);
                                            if (codeEnvoi == "ENZ" && (param3 == "" || param3.IndexOf("%") != -1))
                                            {
                                                string[] fichiers = null;
                                                if (existeFichierLocal(ficSrc, out fichiers))
                                                {
                                                    foreach (string fichier in fichiers)
                                                    {
                                                        File.Delete(fichier);
                                                    }
                                                }
                                            }

                                        }
                                        else
                                            Apollo.sde50.Skip();

                                    }
                                    else
                                        Apollo.sde50.Skip();
                                }
                                else
                                {
                                    // A non-ENZ row with no matching result is reversed and
                                    // counted as finished.
                                    Apollo.sde50.Replace("CODE", codeEnvoiRenverser);
                                    Apollo.sde50.Seek(codeEnvoi);

                                }
                            }
                        }
                    }
                }
            }
            // Any row still holding one of the codes, that is with a result whose Traiter was
            // false, fails the step. For ENI and ENZ, an extra message says the file is present on
            // the server.
            foreach (string codeEnvoi in codesEnvoi)
            {
                if (Apollo.sde50.Seek(codeEnvoi))
                {
                    Apollo.sde50.Close();
                    if (codeEnvoi == "ENI" || codeEnvoi == "ENZ")
                        message.Liste("L'envoi des fichiers sécurisés a échoué. Fichier présent sur le serveur.",TypeMessage.Icone.Erreur);
                    return false;
                }
            }

            //S'il y avait des fichiers à traiter on affiche un message.
            if (envoiPrevu)
            {
                message.Liste("Envoi des fichiers terminé.",TypeMessage.Icone.Infos);
            }

            Apollo.sde50.Close();
            return true;
        }

        /// <summary>
        /// Builds the list of files to fetch, or reuses a pending reception name, then calls the
        /// service. It unpacks the returned archive into the destinations and reverses the code of
        /// each row that is satisfied. It returns false while any reception row keeps its code. A
        /// null archive leaves fichierReceptionTmp set, so the next call takes the resume path.
        /// </summary>
        private bool receptionGroupé(List<string> codesReception)
        {
            bool receptionPrevu = false;
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
            #region Création de la liste des fichiers à réceptionner.
            Apollo.sde50.SetDeleted(true);
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM, new[] { ALIAS_PARCOM });
            Apollo.sde50.Index(ALIAS_PARCOM, "CODE");
            Apollo.sde50.GoTop();
            // Reception reads from Racine plus DossierSource, with '%' replaced by the station
            // number.
            service.DossierFtp = convertirNumeroPoste(parametresGlobaux.Racine + parametresGlobaux.DossierSource);
            
            // The list is only rebuilt when no reception is pending; otherwise the service already
            // knows the request and only the resume call is made.
            if (fichierReceptionTmp == null)
            {
                foreach (string codeReception in codesReception)
                {
                    Apollo.sde50.GoTop();
                    if (Apollo.sde50.Seek(codeReception))
                    {
                            while (Apollo.sde50.GetString("CODE").TrimEnd() == codeReception)
                        {
                            string fichierSrc = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                            string param2 = convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM2").TrimEnd());
                            string param3 = convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM3").TrimEnd());
                            string repertoire = parametresGlobaux.DossierTravail;
                            string fichierSrcSansAccent = Accent(fichierSrc);
                            string ficCible = fichierSrc;
                            // Chooses the local target. With an empty PARAM2, the Accent-converted
                            // source name is used. For REZ or REX without a wildcard, the target
                            // is PARAM2 plus "\" plus the part after the last '/', so
                            // "dir/arch.zip" with "C:\in" gives "C:\in\arch.zip". For other codes
                            // without a wildcard, the name is appended only when PARAM2 ends with
                            // "\". A wildcard makes the target the Accent-converted PARAM2 folder.
                            if (param2 == "")
                            {
                                ficCible = fichierSrcSansAccent;
                            }
                            else
                            {
                                ficCible = convertirNumeroPoste(param2);
                                if (codeReception == "REZ" || codeReception == "REX")
                                {
                                    if (fichierSrcSansAccent.IndexOf("*") == -1)
                                    {
                                        // ajout le nom du fichier pour un décompactage
                                        if (fichierSrcSansAccent.IndexOf("/") == -1)
                                            ficCible = ficCible + "\\" + fichierSrcSansAccent;
                                        else
                                            ficCible = ficCible + "\\" + fichierSrcSansAccent.Substring(fichierSrcSansAccent.LastIndexOf('/') + 1);
                                    }
                                }
                                else
                                {
                                    if (fichierSrcSansAccent.IndexOf("*") == -1 && ficCible.EndsWith("\\"))
                                    {
                                        ficCible += fichierSrcSansAccent;
                                    }
                                    else if (fichierSrcSansAccent.IndexOf("*") != -1)
                                    {
                                        if (param2 != "")
                                            repertoire = Accent(param2);
                                        ficCible = repertoire;
                                    }

                                }
                            }
                            // A target that already exists locally is not requested, and its row
                            // is marked CER, the reversed REC. A drive path such as "C:\in" that
                            // names an existing directory gets a trailing "\" before queuing.
                            if (!File.Exists(ficCible))
                            {
                                if (ficCible != null && ficCible.Length>2 && ficCible.Substring(1,1)==":" && !ficCible.EndsWith("\\") && Directory.Exists(ficCible))
                                    ficCible += "\\";
                                service.AjouterElementGroupé(codeReception, fichierSrcSansAccent, ficCible, param3, ficCible, false);
                                receptionPrevu = true;
                            }
                            else
                            {
                                Apollo.sde50.Replace("CODE", "CER");
                            }
                            Apollo.sde50.Skip();
                        }
                    }

                }
            }
            else
            {
                // A pending name means the request was already registered, so reception continues
                // without rebuilding the list.
                receptionPrevu = true;
            }
            #endregion
            // Si aucun fichier n'est à recevoir, pas de traitement
            if (receptionPrevu)
            {
                List<ComWin32V2.ServiceComWin32.parametres> donnees;
                string ficZipRetour = null;
                // mode normal
                if (fichierReceptionTmp == null)
                {
                    // Assigning the returned name through the setter also writes the marker file.
                    fichierReceptionTmp=service.PreparerReception();
                    LogManager.Trace("PreparerReception", "nom du fichier de réception : " + fichierReceptionTmp, parametresGlobaux);
                    ficZipRetour = service.ReceptionFichierGroupé(out donnees, fichierReceptionTmp, attenteREC);
                }
                else
                {
                    LogManager.Trace("ReceptionFichierGroupéReprise", "nom du fichier de réception : " + fichierReceptionTmp, parametresGlobaux);
                    ficZipRetour = service.ReceptionFichierGroupéReprise(out donnees, fichierReceptionTmp, attenteREC);
                }
                // Any error in extraction or moving is logged and rethrown; fichierReceptionTmp
                // then stays set, and so does the marker file.
                try
                {
                    //suppression des données du dossier de réception temporaire.
                    if (!Directory.Exists(DOSSIER_RECEPTION_TEMP))
                    {
                        Directory.CreateDirectory(DOSSIER_RECEPTION_TEMP);
                    }
                    else
                    {
                        // Failures while emptying the staging folder are ignored, so a locked file
                        // does not stop the reception.
                        foreach (string fichier in Directory.GetFiles(DOSSIER_RECEPTION_TEMP))
                        {
                            try
                            {
                                File.Delete(fichier);
                            }
                            catch
                            {
                            }
                        }
                    }


                    // analyse du retour.
                    if (ficZipRetour != null)
                    {

                        // Reached only when the service returned an archive. An archive with
                        // entries is unpacked row by row; an empty one means the remote side is
                        // still preparing or had nothing to return.
                        C1ZipFile zip = new C1ZipFile(ficZipRetour);
                        if (zip.Entries.Count > 0)
                        {
                            foreach (string codeReception in codesReception)
                            {
                                string codeReceptionRenverser = renverserCode(codeReception);
                                Apollo.sde50.GoTop();
                                if (Apollo.sde50.Seek(codeReception))
                                {
                                    while (Apollo.sde50.GetString("CODE").TrimEnd() == codeReception)
                                    {
                                        string ficSource = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                                        // idx and donnee come from the same predicate, so the
                                        // write-back into donnees[idx] replaces the same element.
                                        int idx = donnees.FindIndex(x => x.Code == codeReception && convertirNumeroPoste(x.Param1) == ficSource);
                                        var donnee = donnees.FirstOrDefault(x => x.Code == codeReception && convertirNumeroPoste(x.Param1) == ficSource);
                                        if (donnee.Code != null)
                                        {
                                            // The entry name is the destination path with
                                            // backslashes turned into '/', so C:\in\a.txt is
                                            // looked up as C:/in/a.txt.
                                            string FicLoc = donnee.Param2.Replace('\\', '/');
                                            if (zip.Entries.Contains(FicLoc))
                                            {
                                                if (donnee.Traiter)
                                                {
                                                    // The row is marked finished, then the entry is
                                                    // extracted to staging and moved by its file name
                                                    // onto Param2, replacing any existing file.
                                                    Apollo.sde50.Replace("CODE", codeReceptionRenverser);

                                                    zip.Entries.Extract(FicLoc, DOSSIER_RECEPTION_TEMP);
                                                    if (File.Exists(donnee.Param2))
                                                        File.Delete(donnee.Param2);
                                                    File.Move(Path.Combine(DOSSIER_RECEPTION_TEMP, Path.GetFileName(FicLoc)), donnee.Param2);
                                                    Apollo.sde50.Seek(codeReception);
                                                    // mmise à jour de la liste
                                                    donnee.Traiter = false;
                                                    donnees[idx] = donnee;
                                                    // on test si le fichier est un dossier
                                                    if (codeReception == "REZ" || codeReception=="REX")
                                                    {
                                                        // For REZ and REX, the downloaded file is itself an
                                                        // archive. Each inner entry is extracted to staging
                                                        // and moved next to Param2; entries whose resolved
                                                        // path would leave the staging folder or the
                                                        // destination folder are skipped. The inner archive
                                                        // is deleted afterwards.
                                                        C1ZipFile zipInterne = new C1ZipFile(donnee.Param2);
                                                        for (int compteur = 0; compteur < zipInterne.Entries.Count; compteur++)
                                                        {
                                                            string fichLocAvecExtraction = Path.Combine(DOSSIER_RECEPTION_TEMP, zipInterne.Entries[compteur].FileName);
                                                            string fichLocAvecsuppression = Path.Combine(Path.GetDirectoryName(donnee.Param2), zipInterne.Entries[compteur].FileName);
                                                            if (!estDansDossier(fichLocAvecExtraction, DOSSIER_RECEPTION_TEMP) || !estDansDossier(fichLocAvecsuppression, Path.GetDirectoryName(donnee.Param2)))
                                                                continue;
                                                            zipInterne.Entries.Extract(compteur, DOSSIER_RECEPTION_TEMP);
                                                            if (File.Exists(fichLocAvecsuppression))
                                                                File.Delete(fichLocAvecsuppression);
                                                            File.Move(fichLocAvecExtraction, fichLocAvecsuppression);
                                                        }
                                                        File.Delete(donnee.Param2);
                                                    }
                                                }
                                                else
                                                    Apollo.sde50.Skip();
                                            }
                                            else
                                            {
                                            //on continue le traitement. En effet le fichier peut être déjà décompacté du fait de précédente envoir.
                                            Apollo.sde50.Replace("CODE", codeReceptionRenverser);
                                                // A missing entry still marks the row finished, as
                                                // the comment above explains.
                                                Apollo.sde50.Seek(codeReception);
                                            }
                                        }
                                        else
                                        {
                                            // A row with no matching service entry is marked
                                            // finished.
                                            Apollo.sde50.Replace("CODE", codeReceptionRenverser);
                                            Apollo.sde50.Seek(codeReception);
                                        }
                                    }
                                }

                            }
                            #region supprimeFichierSurSite
                            // Extracts entries still flagged Traiter whose destination is missing,
                            // in particular items that matched no table row. Unpacking follows the
                            // same steps as above, including the REZ/REX inner archive.
                            foreach (var donnee in donnees)
                            {
                                if (donnee.Traiter && !File.Exists(donnee.Param2))
                                {
                                    string FicLoc = donnee.Param2.Replace('\\', '/');
                                    if (zip.Entries.Contains(FicLoc))
                                    {
                                        zip.Entries.Extract(FicLoc, DOSSIER_RECEPTION_TEMP);
                                        if (File.Exists(donnee.Param2))
                                            File.Delete(donnee.Param2);
                                        File.Move(Path.Combine(DOSSIER_RECEPTION_TEMP, Path.GetFileName(FicLoc)), donnee.Param2);
                                        
                                        // on test si le fichier est un dossier
                                        if (donnee.Code == "REZ" || donnee.Code =="REX")
                                        {
                                            C1ZipFile zipInterne = new C1ZipFile(donnee.Param2);
                                            for (int compteur = 0; compteur < zipInterne.Entries.Count; compteur++)
                                            {
                                                string fichLocAvecExtraction = Path.Combine(DOSSIER_RECEPTION_TEMP, zipInterne.Entries[compteur].FileName);
                                                string fichLocAvecsuppression = Path.Combine(Path.GetDirectoryName(donnee.Param2), zipInterne.Entries[compteur].FileName);
                                                if (!estDansDossier(fichLocAvecExtraction, DOSSIER_RECEPTION_TEMP) || !estDansDossier(fichLocAvecsuppression, Path.GetDirectoryName(donnee.Param2)))
                                                    continue;
                                                zipInterne.Entries.Extract(compteur, DOSSIER_RECEPTION_TEMP);
                                                if (File.Exists(fichLocAvecsuppression))
                                                    File.Delete(fichLocAvecsuppression);
                                                File.Move(fichLocAvecExtraction, fichLocAvecsuppression);
                                            }
                                            File.Delete(donnee.Param2);

                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // Empty archive. If any item has Traiter false, the remote preparation
                            // is still running, so a retry message is shown and the rows keep
                            // their codes, making the method return false. Otherwise rows whose
                            // item has Traiter set are marked finished.
                            bool encoreEnAttente = false;
                            foreach (var donnee in donnees )
                            {
                                if (!donnee.Traiter)
                                    encoreEnAttente = true;
                            }
                            if (encoreEnAttente)
                            {
                                message.Liste("La préparation des données sur le site distant est toujours en cours...", TypeMessage.Icone.NouvelleTentative);
                            }
                            else
                            {
                                foreach (string codeReception in codesReception)
                                {
                                    string codeReceptionRenverser = renverserCode(codeReception);
                                    Apollo.sde50.GoTop();
                                    if (Apollo.sde50.Seek(codeReception))
                                    {
                                        while (Apollo.sde50.GetString("CODE").TrimEnd() == codeReception)
                                        {
                                            string ficSource = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                                            var donnee = donnees.FirstOrDefault(x => x.Code == codeReception && convertirNumeroPoste(x.Param1) == ficSource);
                                            if (donnee.Code != null)
                                            {
                                                if (donnee.Traiter)
                                                {
                                                    Apollo.sde50.Replace("CODE", codeReceptionRenverser);
                                                    Apollo.sde50.Seek(codeReception);
                                                }
                                                else
                                                    Apollo.sde50.Skip();
                                            }
                                            else
                                            {
                                            // en cas de fichier zip vide le code CER est considéré comme une réussite. le système laisse le code à REF pour rappeler 
                                            // la prochaine fois.
                                            if (codeReception == "REF" && String.IsNullOrEmpty(Apollo.sde50.GetString("PARAM3").TrimEnd()))
                                            {
                                                // An unmatched REF row with an empty PARAM3 counts
                                                // as finished; every other unmatched row keeps its
                                                // code and is retried on the next call.
                                                Apollo.sde50.Replace("CODE", codeReceptionRenverser);
                                                Apollo.sde50.Seek(codeReception);
                                            }
                                            else
                                                Apollo.sde50.Skip();
                                            }
                                        }
                                    }

                                }

                            }
                        }
                        // Reached only when an archive was returned. The reception is closed on
                        // the service, and setting null deletes the marker file.
                        service.TerminerReception(fichierReceptionTmp);
                        fichierReceptionTmp = null;

                    }
                            
                }
                catch (Exception ex)
                {

                    LogManager.Log("Echec extraction fichier " + ex.Message + "\r\n" + ex.StackTrace, parametresGlobaux);
                    throw ex;
                }
            }
            // Si le retour est N FIN c'est que le travail n'est pas fini.
            bool enCours = false;
            // Seek is used here without GoTop; any row still holding a reception code means the
            // work is not finished, and the method returns false.
            foreach (string codeReception in codesReception)
            {
                if (Apollo.sde50.Seek(codeReception))
                {
                    enCours = true;
                }
            }
            if (enCours)
            {
                Apollo.sde50.Close();
                return false;

            }

            //S'il y avait des fichiers à traiter on affiche un message.
            if (receptionPrevu)
            {
                message.Liste("Réception des données terminée.",TypeMessage.Icone.Infos);
            }
            Apollo.sde50.Close();
            return true;
        }

        /// <summary>
        /// Resolves both paths to full form and appends a separator to the folder, so "C:\tmp" does
        /// not accept "C:\tmp2\x". The comparison ignores case, and an empty folder means the
        /// current directory. An entry "..\x" joined to the staging folder resolves to C:\com_ars\x
        /// and is rejected.
        /// </summary>
        private static bool estDansDossier(string chemin, string dossier)
        {
            string baseComplet = Path.GetFullPath(string.IsNullOrEmpty(dossier) ? "." : dossier);
            if (!baseComplet.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseComplet += Path.DirectorySeparatorChar;
            return Path.GetFullPath(chemin).StartsWith(baseComplet, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reverses the characters: "REC" gives "CER" and "JOB" gives "BOJ". This is why those
        /// literal codes elsewhere mean "finished".
        /// </summary>
        private string renverserCode(string codeEnvoi)
        {
            string retour = "";
            foreach (char c in codeEnvoi)
            {
                retour = c + retour;
            }
            return retour;
        }

        /// <summary>
        /// For each character position, a character found in the second table is replaced at every
        /// occurrence by the character at the same index in the first table. The replacement
        /// characters are not in the second table, so later positions never convert them again.
        /// Characters found in neither table are left unchanged.
        /// </summary>
        private string Accent(string chaine)
        {
            //à ç è é ù • ä ë ï ö ü â ê î ô û
            //E0 E7 E8 E9 F9 DA DE FE BB F3 A8 F5 D9 B4 F7 B3 D4 FB AF B6 B9
            string accentBrut = "éèçàùäëïöüâêîôû";
            string accentTraduit = "ÚÞþÓ¨õÙ´÷³ÔÛ¯¶¹";
            int retour;
            for (int site = 0; site < chaine.Length; site++)
            {
                retour = accentTraduit.IndexOf(chaine.Substring(site, 1));
                if (retour != -1)
                    chaine = chaine.Replace(accentTraduit.Substring(retour, 1), accentBrut.Substring(retour, 1));
            }
            return chaine;
        }

        /// <summary>
        /// Deletes the file named by each MOU row's PARAM1 and keeps the rows themselves. It stops
        /// at the end of the group or at the end of the table.
        /// </summary>
        private void miseAJourMouchard()
        {
            Apollo.sde50.SetDeleted(true);
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM, new[] { ALIAS_PARCOM });

            Apollo.sde50.GoTop();

            if (Apollo.sde50.Seek("MOU"))
            {
                while (Apollo.sde50.GetTrimString("CODE") == "MOU")
                {
                    if (File.Exists(Apollo.sde50.GetTrimString("PARAM1")))
                    {
                        File.Delete(Apollo.sde50.GetTrimString("PARAM1"));
                    }
                    Apollo.sde50.Skip();
                    if (Apollo.sde50.Eof())
                        break;
                }
            }
            Apollo.sde50.Close();

        }
        #endregion

        /// <summary>
        /// Tries Internet (TypeConnexion INI) and then Intranet (INA); passing "Intranet" swaps the
        /// order. The second attempt reuses the same ServiceManager with EndPointNameActif changed.
        /// When both fail, TestInternet.EnLigne is called, its result is not used, and false is
        /// returned with endPointName left on the second endpoint.
        /// </summary>
        private bool etablirConnexionService(string endPointPrioritaire)
        {
            string endPointTentative1 = "Internet";
            string type1="INI";
            string endPointTentative2 = "Intranet";
            string type2="INA";
            if (endPointPrioritaire == "Intranet")
            {
                endPointTentative1 = "Intranet";
                type1 = "INA";
                endPointTentative2 = "Internet";
                type2 = "INI";
            }

            #region Recherche de l'endpoint de service
            message.Encours("Recherche du service de transfert de données.");
            endPointName = endPointTentative1;
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
            message.Encours("Etablissement de la connexion. Veuillez patienter ...");
            if (service.ServiceEnLigne())
            {
                parametresGlobaux.TypeConnexion = type1;
                message.Encours("Connexion établie.");
                return true;
            }
            #endregion
            #region Recherche de l'endpoint de service.

            message.Encours("Etablissement de la connexion. Veuillez patienter ...");
            service.EndPointNameActif = endPointTentative2;
            endPointName = endPointTentative2;
            if (service.ServiceEnLigne())
            {
                parametresGlobaux.TypeConnexion = type2;
                message.Encours("Connexion établie.");
                return true;
            }
            #endregion
            message.Encours("Vérification de la connectivité Internet.");
            TestInternet.EnLigne();
            return false;
        }
        /// <summary>
        /// Reports the collected system details; any failure is only traced, so the session
        /// continues.
        /// </summary>
        private void envoiInfos(string numeroPoste, string plateforme, string servicePack, string versionOs, string typeOs, string resolution, string netVersion, string netVersionInstallee, string versionLogiciel)
        {
            try
            {
                ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
                service.EnvoiInfos(numeroPoste, plateforme, servicePack, versionOs, typeOs, resolution, netVersion, netVersionInstallee, versionLogiciel);
            }
            catch (Exception ex)
            {
                LogManager.Trace("envoiInfos", ex.Message + "-" + ex.StackTrace, parametresGlobaux);
            }
        }

        /// <summary>
        /// Asks the service whether a newer client exists for the current ProductVersion. Success
        /// is announced, and errors are only traced.
        /// </summary>
        private void miseAJourClient()
        {
            try
            {
                ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
                if (service.miseAJourClient(Application.ProductVersion))
                {
                    message.Liste("Mise à jour du logiciel de communication téléchargée.",TypeMessage.Icone.Infos);
                }
            }
            catch (Exception ex)
            {
                LogManager.Trace("miseAJourClient", ex.Message + "-" + ex.StackTrace, parametresGlobaux);
            }
        }

        /// <summary>
        /// Shows an error message and returns false when the service does not know the station
        /// number.
        /// </summary>
        private bool existePoste(string numeroPoste)
        {
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
            if (service.ExistePoste(numeroPoste))
            {
                return true;
            }
            message.Liste("Numéro de poste inconnu.Veuillez contacter l'BELTEREX.",TypeMessage.Icone.Erreur);
            return false;
        }

        /// <summary>
        /// The LED row names a request file. If that file is missing, REC rows whose PARAM3
        /// contains '%' are marked CER so that they are not fetched, and the method returns true.
        /// Otherwise the expected result name is chosen, and nothing more happens if it already
        /// exists locally. If the server lacks the result, the request file is sent, its size is
        /// checked, the JOB command is run and that row is marked BOJ, the DAT row is stamped, and
        /// attenteREC is set.
        /// </summary>
        private bool extraction()
        {
            bool playEnCours = false;
            bool priseEnCompteLED = false;
            LogManager.Trace("Extraction", "EXT01 - Debut Extraction", parametresGlobaux);

            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);

            Apollo.sde50.SetDeleted(true);
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM, new[] { ALIAS_PARCOM });

            Apollo.sde50.GoTop();
            string fichier = "";
            service.DossierFtp = convertirNumeroPoste(parametresGlobaux.Racine + parametresGlobaux.DossierSource);
            if (Apollo.sde50.Seek("LED"))
            {
                fichier = convertirNumeroPoste(Apollo.sde50.GetString("PARAM1").TrimEnd());
                if (!File.Exists(fichier))
                {
                    // Il n'existe pas, on vérifie que le fichier n'est pas déjà demandé par REC/REZ ...
                    // dans ce cas la priorité est donnée aux document :OK + numeroposte
                    if (Apollo.sde50.Seek("REC"))
                    {
                        // Marking these rows CER removes them from the group, so Seek("REC")
                        // restarts at the next unmarked row.
                        while (Apollo.sde50.GetTrimString("CODE") == "REC")
                        {
                            if (Apollo.sde50.GetTrimString("PARAM3").IndexOf("%") != -1)
                            {
                                LogManager.Trace("Extraction", "EXT02 - Modification code en CER pour fichier " + Apollo.sde50.GetTrimString("PARAM1"), parametresGlobaux);
                                Apollo.sde50.Replace("CODE", "CER");
                                Apollo.sde50.Seek("REC");
                            }
                            else
                            {
                                Apollo.sde50.Skip();
                            }
                            if (Apollo.sde50.Eof())
                                break;
                        }
                    }
                    Apollo.sde50.Close();
                    return true;
                }
                else
                {
                    priseEnCompteLED = true;
                }
            }

            // The default result name is "OK" plus the station number. The first REC row with '%'
            // in PARAM3 overrides it, so "RES%.TXT" for station 12345 gives "RES12345.TXT".
            fichier = "OK" + parametresGlobaux.NumeroPoste;
            if (Apollo.sde50.Seek("REC"))
            {
                while (Apollo.sde50.GetTrimString("CODE") == "REC")
                {
                    if (Apollo.sde50.GetTrimString("PARAM3").IndexOf("%") != -1)
                    {
                        fichier = convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM3"));
                        break;
                    }
                    Apollo.sde50.Skip();
                    if (Apollo.sde50.Eof())
                        break;
                }
            }
            else if (!priseEnCompteLED) // le programme ne continue que s'il y a  un fichier à extraire
            {
                Apollo.sde50.Close();
                return true;
            }
            string fichLoc = fichier;
            // A bare file name, with no backslash, that already exists in the current directory
            // with a non-zero size ends the step without a new request.
            if (fichLoc.IndexOf("\\") == -1 && File.Exists(fichLoc) && new FileInfo(fichLoc).Length > 0)
            {
                LogManager.Trace("Extraction", "EXT03 - Fichier déjà présent localement : " + fichier, parametresGlobaux);
                Apollo.sde50.Close();
                return true;
            }

            // The stale local copy is deleted first, so the reception step later brings a fresh
            // one.
            if (fichier != "")
            {
                if (File.Exists(fichier))
                {
                    File.Delete(fichier);
                }
                // ajout ENH celà permet de ne pas effectuer une extraction si le fichier est déjà en place sur le serveur.
                if (!service.ExisteFichierDistant(fichier))
                {
                    // Envoi du fichier .on
                    if (Apollo.sde50.Seek("LED"))
                    {
                        // PARAM1 is the local request file and PARAM2 its remote name; both go
                        // through the station substitution.
                        string ficSrc = convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM1"));
                        string ficTmp = convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM2"));
                        if (File.Exists(ficSrc))
                        {
                            service.AjouterElementGroupé("LED", ficSrc, ficTmp, "", ficSrc, true);
                            service.EnvoiFichierGroupé();
                            // If TailleOk reports false after sending, the step fails with an
                            // extraction error message.
                            if (!service.TailleOk(ficSrc, ficTmp))
                            {
                                Apollo.sde50.Close();
                                message.Liste("Erreur extraction :" + ficSrc,TypeMessage.Icone.Erreur);
                                return false;
                            }
                            else
                            {
                                if (Apollo.sde50.Seek("JOB"))
                                {
                                    // The command sent is "RCMD " followed by the JOB row's PARAM1
                                    // after substitution. On success, the row becomes BOJ, so the
                                    // command is not sent again on later runs.
                                    string commande = "RCMD " + convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM1"));
                                    try
                                    {
                                        if (service.ExecuteCommande(commande))
                                        {
                                            Apollo.sde50.Replace("CODE", "BOJ");
                                            playEnCours = true;
                                        }
                                        else
                                        {
                                            message.Liste("Erreur extraction : commande en echec.",TypeMessage.Icone.Erreur);
                                            LogManager.Trace("Extraction", "EXT04 - commande: " + commande, parametresGlobaux);
                                            Apollo.sde50.Close();
                                            return false;
                                        }
                                    }
                                    catch
                                    {
                                        message.Liste("Erreur extraction : commande en echec.",TypeMessage.Icone.Erreur);
                                        LogManager.Trace("Extraction", "EXT05 - commande: " + commande, parametresGlobaux);
                                        Apollo.sde50.Close();
                                        return false;
                                    }

                                }
                                // Creates the DAT row when absent, then stores the current local
                                // time in dd/MM/yyyy HH:mm:ss format in PARAM1.
                                if (!Apollo.sde50.Seek("DAT"))
                                {
                                    Apollo.sde50.AppendBlank();
                                    Apollo.sde50.Replace("CODE", "DAT");

                                }
                                Apollo.sde50.Replace("PARAM1", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                                attenteREC = true;
                            }
                        }
                        else
                        {
                            Apollo.sde50.Close();
                            message.Liste("Erreur extraction : " + ficSrc + " fichier absent.",TypeMessage.Icone.Erreur);
                            return false;
                        }
                    }
                }
            }
            //S'il y avait un traitement demandé on affiche un message.
            if (playEnCours)
            {
                message.Liste("Demande du traitement sur le site distant terminée.",TypeMessage.Icone.Infos);
            }
            Apollo.sde50.Close();
            LogManager.Trace("Extraction", "terminé avec succès", parametresGlobaux);
            return true;
        }

        /// <summary>
        /// Runs the JOC row's command once, as "RCMD " plus PARAM1, after the files are sent.
        /// Success renames the row COJ, and failure returns false. Without a JOC row the step
        /// succeeds. Exceptions from ExecuteCommande are not caught here.
        /// </summary>
        private bool traitementApresEnvoi()
        {

            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);

            Apollo.sde50.SetDeleted(true);
            Apollo.sde50.Select(1);
            Apollo.sde50.Use(fichierParametre, ALIAS_PARCOM, new[] { ALIAS_PARCOM });

            Apollo.sde50.GoTop();
            service.DossierFtp = convertirNumeroPoste(parametresGlobaux.Racine + parametresGlobaux.DossierCible);
            message.Encours("Exécution traitement après envoi.");
            if (Apollo.sde50.Seek("JOC"))
            {
                string commande = "RCMD " + convertirNumeroPoste(Apollo.sde50.GetTrimString("PARAM1"));
                if (service.ExecuteCommande(commande))
                {
                    Apollo.sde50.Replace("CODE", "COJ");
                }
                else
                {
                    Apollo.sde50.Close();
                    return false;
                }
            }
            Apollo.sde50.Close();
            return true;
        }

        /// <summary>
        /// A name containing '*' or '?' is expanded within its folder. No match, or a missing
        /// folder, gives a null list and false. A plain name always gives a one-element list, and
        /// the return value only says whether that file exists.
        /// </summary>
        private bool existeFichierLocal(string fichier, out string[] listefichier)
        {
            bool fichierExistant = false;
            if (fichier.IndexOf("*") != -1 || fichier.IndexOf("?") != -1)
            {
                if (Directory.Exists(Path.GetDirectoryName(fichier)))
                {
                    listefichier = Directory.GetFiles(Path.GetDirectoryName(fichier), Path.GetFileName(fichier));
                    if (listefichier.Length != 0)
                        {fichierExistant = true;}
                    else
                        listefichier = null;
                }
                else
                    listefichier = null;
            }
            else
            {
                fichierExistant = File.Exists(fichier);
                listefichier = new[] { fichier };
            }
            return fichierExistant;
        }


        /// <summary>
        /// Besides testing, this sets endPointName to "Intranet" for every later ServiceManager.
        /// </summary>
        internal bool testConnectivitéIntranet()
        {
            endPointName = "Intranet";
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
            return service.ServiceEnLigne(false);
        }

        /// <summary>
        /// Besides testing, this sets endPointName to "Internet" for every later ServiceManager.
        /// </summary>
        internal bool testConnectivitéInternet()
        {
            endPointName = "Internet";
            ServiceManager service = new ServiceManager(parametresGlobaux, bwTravail, endPointName);
            return service.ServiceEnLigne(false);
        }

        /// <summary>
        /// Builds local_log_&lt;station&gt;.zip beside the executable from comwin32.log, com.txt
        /// and the given file, adding each only when it exists, then sends it. The ServiceManager
        /// gets no worker, so this can run outside LancerConnexion.
        /// </summary>
        internal void envoiJournaux(string nomFichierMouchar)
        {

            string logFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "comwin32.log");
            string ficzip = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), String.Format(FIC_LOCAL_LOG,parametresGlobaux.NumeroPoste));
            C1ZipFile zip = new C1ZipFile();
            zip.Create(ficzip);
            if (File.Exists(logFileName))
                zip.Entries.Add(logFileName);
            logFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "com.txt");
            if (File.Exists(logFileName))
                zip.Entries.Add(logFileName);
            if (File.Exists(nomFichierMouchar))
                zip.Entries.Add(nomFichierMouchar);
            ServiceManager serviceManager = new ServiceManager(parametresGlobaux, null, endPointName);
            serviceManager.EnvoiFichierJournaux(ficzip);
        }

    }
}
