// Remplaçant du service de transfert ComWin32 : le vrai relaie par FTP les fichiers des postes vers le site distant et y lance
// des commandes. Celui-ci sert IComWin32Service (basicHttpBinding) aux adresses données et travaille sur un dossier :
// postes.txt (les postes connus), compte.txt (profil et mot de passe FTP), miseajour.txt (version, fichier de la mise à jour),
// les fichiers envoyés et à recevoir sous leur dossier FTP ; infos_postes.txt et commandes.txt sont ses journaux.
// Lancement : mono ServiceComWin32.exe <dossier> <adresse>...
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using ComWin32V2.ServiceComWin32;

[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
class ServiceComWin32 : IComWin32Service
{
    private readonly string dossier;

    ServiceComWin32(string dossier)
    {
        this.dossier = dossier;
    }

    static void Main(string[] args)
    {
        BasicHttpBinding liaison = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
        liaison.ReaderQuotas.MaxArrayLength = int.MaxValue;
        liaison.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        // Chaque réponse ferme sa connexion : un client ne garde aucune connexion vers un service arrêté depuis.
        CustomBinding sansMaintien = new CustomBinding(liaison);
        sansMaintien.Elements.Find<HttpTransportBindingElement>().KeepAliveEnabled = false;
        ServiceComWin32 service = new ServiceComWin32(Path.GetFullPath(args[0]));
        // Un hôte par adresse : sous Mono, un même hôte n'écoute que sur le port de sa première adresse.
        foreach (string adresse in args.Skip(1))
        {
            ServiceHost hote = new ServiceHost(service);
            hote.AddServiceEndpoint(typeof(IComWin32Service), sansMaintien, adresse);
            hote.Open();
        }
        Console.WriteLine("Service ComWin32 à l'écoute : " + string.Join(" ", args.Skip(1)));
        Thread.Sleep(Timeout.Infinite);
    }

    public bool TestService()
    {
        return true;
    }

    public bool TestNumeroMicro(string numeroMicro)
    {
        return Lignes("postes.txt").Contains(numeroMicro);
    }

    public void InfoPoste(string numeroPoste, string plateforme, string servicePack, string versionOS, string typeOS, string resolutionEcran, string versionNetCourante, string listeNetInstalle, string versionLogicielComm)
    {
        File.AppendAllLines(Chemin("infos_postes.txt"), new[] { string.Join(";", numeroPoste, plateforme, servicePack, versionOS, typeOS, resolutionEcran, versionNetCourante, listeNetInstalle, versionLogicielComm) });
    }

    public bool ExisteMiseAJour(string version)
    {
        string[] miseAJour = Lignes("miseajour.txt");
        return miseAJour.Length > 1 && new Version(miseAJour[0]) > new Version(version);
    }

    public InfoFichier ReceptionMiseAjour(ReceptionMiseAjourRequest request)
    {
        string[] miseAJour = Lignes("miseajour.txt");
        return new InfoFichier { Version = miseAJour[0], NomFichier = miseAJour[1], Contenu = File.ReadAllBytes(Chemin(miseAJour[1])) };
    }

    public bool ExecuteCommande(ParametresCommande commande)
    {
        // Le site distant n'est pas reconstruit : la commande est inscrite au journal.
        File.AppendAllLines(Chemin("commandes.txt"), new[] { commande.NumeroPoste + " " + commande.Commande });
        return true;
    }

    public InfoReponse EnvoiFTP(InfoFichierFtp request)
    {
        string[] compte = Lignes("compte.txt");
        bool compteValide = compte.Length > 1 && compte[0] == request.Profil && compte[1] == request.MotDePasse;
        parametres[] fichiers = request.Fichiers.Select(fichier =>
        {
            if (compteValide)
            {
                string cible = Distant(request, fichier.Param2);
                Directory.CreateDirectory(Path.GetDirectoryName(cible));
                File.WriteAllBytes(cible, fichier.Contenu);
            }
            fichier.Traiter = compteValide;
            fichier.Contenu = null;
            return fichier;
        }).ToArray();
        return new InfoReponse { Fichiers = fichiers, Message = compteValide ? null : "Compte FTP refusé : " + request.Profil };
    }

    public string PreparerReception()
    {
        return "REC_" + Guid.NewGuid().ToString("N") + ".zip";
    }

    /// <summary>
    /// Un zip des fichiers demandés, chaque entrée nommée par la cible locale de l'élément ; un joker donne un élément par fichier.
    /// </summary>
    public InfoFichierReception ReceptionFTP(ParametresReception request)
    {
        List<parametres> fichiers = new List<parametres>();
        using (ZipArchive zip = new ZipArchive(File.Create(Chemin(request.NomFichierTmp)), ZipArchiveMode.Create))
        {
            foreach (parametres element in request.Fichiers)
            {
                string source = Distant(request, element.Param1);
                string[] trouves = Directory.Exists(Path.GetDirectoryName(source)) ? Directory.GetFiles(Path.GetDirectoryName(source), Path.GetFileName(source)) : new string[0];
                if (trouves.Length == 0)
                    fichiers.Add(element);
                foreach (string trouve in trouves)
                {
                    parametres fichier = element;
                    if (element.Param1.IndexOfAny(new[] { '*', '?' }) != -1)
                        fichier.Param2 = Path.Combine(element.Param2, Path.GetFileName(trouve));
                    fichier.Traiter = true;
                    zip.CreateEntryFromFile(trouve, fichier.Param2.Replace('\\', '/'));
                    fichiers.Add(fichier);
                }
            }
        }
        File.WriteAllLines(Chemin(request.NomFichierTmp + ".lst"), fichiers.Select(f => string.Join("|", f.Code, f.Param1, f.Param2, f.Param3, f.Traiter)));
        return Reponse(request.NomFichierTmp, fichiers);
    }

    public InfoFichierReception ReceptionFTPReprise(ParametresReceptionReprise request)
    {
        if (!File.Exists(Chemin(request.NomFichierTmp + ".lst")))
            return new InfoFichierReception { Fichiers = new parametres[0] };
        return Reponse(request.NomFichierTmp, File.ReadAllLines(Chemin(request.NomFichierTmp + ".lst")).Select(l => l.Split('|'))
            .Select(p => new parametres { Code = p[0], Param1 = p[1], Param2 = p[2], Param3 = p[3], Traiter = bool.Parse(p[4]) }).ToList());
    }

    public void TerminerReception(string nomFichierTmp)
    {
        File.Delete(Chemin(nomFichierTmp));
        File.Delete(Chemin(nomFichierTmp + ".lst"));
    }

    public bool ExisteFichier(ParametresExisteFichier fichier)
    {
        return File.Exists(Distant(fichier, fichier.NomFichier));
    }

    public long TailleFichier(ParametresExisteFichier fichier)
    {
        string chemin = Distant(fichier, fichier.NomFichier);
        return File.Exists(chemin) ? new FileInfo(chemin).Length : -1;
    }

    public string[] ListeFichiers(ParametresExisteFichier fichier)
    {
        string chemin = Distant(fichier, fichier.NomFichier);
        return Directory.Exists(Path.GetDirectoryName(chemin)) ? Directory.GetFiles(Path.GetDirectoryName(chemin), Path.GetFileName(chemin)).Select(Path.GetFileName).ToArray() : new string[0];
    }

    private InfoFichierReception Reponse(string nomFichierTmp, List<parametres> fichiers)
    {
        return new InfoFichierReception { Contenu = File.ReadAllBytes(Chemin(nomFichierTmp)), Fichiers = fichiers.ToArray() };
    }

    private string Chemin(string nom)
    {
        return Path.Combine(dossier, Path.GetFileName(nom));
    }

    private string Distant(ParametresFtp demande, string nom)
    {
        return Path.Combine(dossier, (demande.DossierFtp ?? "").TrimStart('/'), nom);
    }

    private string[] Lignes(string nom)
    {
        return File.Exists(Chemin(nom)) ? File.ReadAllLines(Chemin(nom)).Select(l => l.Trim()).ToArray() : new string[0];
    }
}
