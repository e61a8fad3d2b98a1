/*
 * Wraps each operation of the remote transfer service in a short-lived client built from the
 * active endpoint name. Single calls go straight through Appeler. Batch calls first queue items
 * with AjouterElementGroupé, and then EnvoiFichierGroupé or ReceptionFichierGroupé sends the whole
 * list and clears it. Requests carrying an FTP account are completed by Remplir from the shared
 * Parametres and DossierFtp, and transfers report 0 and 100 percent to the optional
 * BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ComWin32V2.ServiceComWin32;

namespace ComWin32V2
{
    /// <summary>
    /// Les échanges avec le service de transfert du site distant, sur le point d'accès actif.
    /// </summary>
    class ServiceManager
    {
        /// <summary>
        /// With 10 tries and 30000 ms between them, a waiting reception sleeps at most 9 times,
        /// about 4.5 minutes, before taking whatever the last reply holds.
        /// </summary>
        const int NOMBRE_ATTENTES = 10;
        const int DUREE_ATTENTE = 30000;

        private readonly Parametres parametresGlobaux;
        private readonly BackgroundWorker bwTravail;
        /// <summary>
        /// Items queued for the next batch stay queued if a batch transfer throws, since Clear runs
        /// only after a reply arrives.
        /// </summary>
        private readonly List<parametres> elements = new List<parametres>();

        public ServiceManager(Parametres parametresGlobaux, BackgroundWorker bwTravail, string endPointName)
        {
            this.parametresGlobaux = parametresGlobaux;
            this.bwTravail = bwTravail;
            EndPointNameActif = endPointName;
        }

        /// <summary>
        /// Every call reads this name, so setting it switches the endpoint for the next call
        /// without rebuilding this object.
        /// </summary>
        public string EndPointNameActif { get; set; }

        /// <summary>
        /// Remplir copies this into each FTP request; it stays null until a caller sets it.
        /// </summary>
        public string DossierFtp { get; set; }

        public bool ServiceEnLigne()
        {
            return ServiceEnLigne(true);
        }

        /// <summary>
        /// Any failure, including an unreachable endpoint, becomes false; passing journal as false
        /// only suppresses the log line, and a service that answers false is not logged.
        /// </summary>
        public bool ServiceEnLigne(bool journal)
        {
            try
            {
                return Appeler(client => client.TestService());
            }
            catch (Exception ex)
            {
                if (journal)
                    LogManager.Log("Service " + EndPointNameActif + " injoignable : " + ex.Message, parametresGlobaux);
                return false;
            }
        }

        public void EnvoiInfos(string numeroPoste, string plateforme, string servicePack, string versionOs, string typeOs, string resolution, string netVersion, string netVersionInstallee, string versionLogiciel)
        {
            Appeler(client =>
            {
                client.InfoPoste(numeroPoste, plateforme, servicePack, versionOs, typeOs, resolution, netVersion, netVersionInstallee, versionLogiciel);
                return true;
            });
        }

        public bool ExistePoste(string numeroPoste)
        {
            return Appeler(client => client.TestNumeroMicro(numeroPoste));
        }

        /// <summary>
        /// Télécharge à côté du programme la mise à jour plus récente que la version donnée, s'il y en a une.
        /// </summary>
        public bool miseAJourClient(string version)
        {
            // When the service reports no newer version, nothing is downloaded and false is
            // returned.
            if (!Appeler(client => client.ExisteMiseAJour(version)))
                return false;
            InfoFichier miseAJour = Transfert(client => client.ReceptionMiseAjour(new ReceptionMiseAjourRequest { Version = version }));
            // Only the file-name part of NomFichier is kept, so the update lands beside the
            // executable and replaces any file of that name.
            File.WriteAllBytes(CheminProgramme(miseAJour.NomFichier), miseAJour.Contenu);
            return true;
        }

        /// <summary>
        /// Ajoute un élément au prochain envoi ou à la prochaine réception groupés ; un envoi emporte le contenu du fichier local.
        /// </summary>
        public void AjouterElementGroupé(string code, string param1, string param2, string param3, string fichierLocal, bool envoi)
        {
            // The file is read now, so a missing file throws here and nothing is queued; items
            // queued for receiving carry a null Contenu.
            elements.Add(new parametres { Code = code, Param1 = param1, Param2 = param2, Param3 = param3, Contenu = envoi ? File.ReadAllBytes(fichierLocal) : null });
        }

        public parametres[] EnvoiFichierGroupé()
        {
            InfoReponse reponse = Transfert(client => client.EnvoiFTP(Remplir(new InfoFichierFtp { Fichiers = elements.ToArray() })));
            elements.Clear();
            if (reponse.Message != null)
                LogManager.Log(reponse.Message, parametresGlobaux);
            return reponse.Fichiers;
        }

        public void EnvoiFichierJournaux(string fichierZip)
        {
            AjouterElementGroupé("LOG", fichierZip, Path.GetFileName(fichierZip), "", fichierZip, true);
            // All is true on an empty array, so a reply listing no items counts as delivered; any
            // item with Traiter false raises the exception.
            if (!EnvoiFichierGroupé().All(x => x.Traiter))
                throw new Exception("Les journaux n'ont pas été remis au service.");
        }

        public string PreparerReception()
        {
            return Appeler(client => client.PreparerReception());
        }

        /// <summary>
        /// Demande les éléments ajoutés ; après une extraction (attente), redemande tant qu'ils ne sont pas prêts, un nombre borné de fois.
        /// Rend le chemin du zip reçu, null si rien n'est venu.
        /// </summary>
        public string ReceptionFichierGroupé(out List<parametres> donnees, string nomFichierTmp, bool attente)
        {
            InfoFichierReception reponse;
            for (int essai = 1; ; essai++)
            {
                reponse = Transfert(client => client.ReceptionFTP(Remplir(new ParametresReception { NomFichierTmp = nomFichierTmp, Fichiers = elements.ToArray() })));
                // The loop stops after one try when not waiting, at the tenth try, or once every
                // item is marked Traiter; for example, items that are ready on try 3 mean two 30 s
                // sleeps.
                if (!attente || essai == NOMBRE_ATTENTES || reponse.Fichiers.All(x => x.Traiter))
                    break;
                Thread.Sleep(DUREE_ATTENTE);
            }
            elements.Clear();
            return Enregistrer(reponse, nomFichierTmp, out donnees);
        }

        public string ReceptionFichierGroupéReprise(out List<parametres> donnees, string nomFichierTmp, bool attente)
        {
            // A resume sends only the temporary file name; queued items are neither sent nor
            // cleared.
            InfoFichierReception reponse = Transfert(client => client.ReceptionFTPReprise(Remplir(new ParametresReceptionReprise { NomFichierTmp = nomFichierTmp })));
            return Enregistrer(reponse, nomFichierTmp, out donnees);
        }

        public void TerminerReception(string nomFichierTmp)
        {
            Appeler(client =>
            {
                client.TerminerReception(nomFichierTmp);
                return true;
            });
        }

        public bool ExisteFichierDistant(string fichier)
        {
            return Appeler(client => client.ExisteFichier(Remplir(new ParametresExisteFichier { NomFichier = fichier })));
        }

        public bool TailleOk(string fichierLocal, string fichierDistant)
        {
            // Compares the remote size with the local length; a missing local file makes
            // FileInfo.Length throw.
            return Appeler(client => client.TailleFichier(Remplir(new ParametresExisteFichier { NomFichier = fichierDistant }))) == new FileInfo(fichierLocal).Length;
        }

        public bool ExecuteCommande(string commande)
        {
            return Appeler(client => client.ExecuteCommande(Remplir(new ParametresCommande { Commande = commande })));
        }

        /// <summary>
        /// Overwrites the seven shared fields on the request and returns the same object, so a
        /// request can be built inline inside a lambda.
        /// </summary>
        private T Remplir<T>(T demande) where T : ParametresFtp
        {
            demande.NumeroPoste = parametresGlobaux.NumeroPoste;
            demande.AdresseServeur = parametresGlobaux.AdresseServeurFTP;
            demande.Profil = parametresGlobaux.ProfilFTP;
            demande.MotDePasse = parametresGlobaux.MotDePasseFTP;
            demande.ModePassif = parametresGlobaux.ModePassif;
            demande.Racine = parametresGlobaux.Racine;
            demande.DossierFtp = DossierFtp;
            return demande;
        }

        private string Enregistrer(InfoFichierReception reponse, string nomFichierTmp, out List<parametres> donnees)
        {
            // A null Fichiers becomes an empty list, so callers get a list even when nothing was
            // received.
            donnees = (reponse.Fichiers ?? new parametres[0]).ToList();
            // No content means nothing arrived: null is returned and no file is written.
            if (reponse.Contenu == null)
                return null;
            string fichierZip = CheminProgramme(nomFichierTmp);
            File.WriteAllBytes(fichierZip, reponse.Contenu);
            return fichierZip;
        }

        private static string CheminProgramme(string nomFichier)
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Path.GetFileName(nomFichier));
        }

        /// <summary>
        /// Un transfert, dont l'avancement est rapporté au traitement en cours.
        /// </summary>
        private T Transfert<T>(Func<ComWin32ServiceClient, T> appel)
        {
            // When a worker is given, it must allow progress reports; 100 is not reported if the
            // call throws.
            if (bwTravail != null)
                bwTravail.ReportProgress(0);
            T resultat = Appeler(appel);
            if (bwTravail != null)
                bwTravail.ReportProgress(100);
            return resultat;
        }

        /// <summary>
        /// Un appel au service. Le contexte de synchronisation de la fenêtre est mis de côté pendant l'appel : sous Mono, la fin
        /// d'un appel fait depuis un clic y serait postée, alors que ce même fil l'attend.
        /// </summary>
        private T Appeler<T>(Func<ComWin32ServiceClient, T> appel)
        {
            // The current context is kept so that finally can restore it, whether the call
            // succeeds or throws.
            SynchronizationContext contexte = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            // A new client is built for each call, so no channel outlives one operation.
            ComWin32ServiceClient client = new ComWin32ServiceClient(EndPointNameActif);
            try
            {
                T resultat = appel(client);
                // On success the client is closed; on any failure, including a failing Close, it
                // is aborted and the exception is rethrown.
                client.Close();
                return resultat;
            }
            catch
            {
                client.Abort();
                throw;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(contexte);
            }
        }
    }
}
