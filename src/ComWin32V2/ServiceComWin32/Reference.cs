namespace ComWin32V2.ServiceComWin32
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Le compte et le dossier FTP du site distant que porte chaque demande de transfert.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ParametresFtp
    {
        [DataMember] public string NumeroPoste { get; set; }
        [DataMember] public string AdresseServeur { get; set; }
        [DataMember] public string Profil { get; set; }
        [DataMember] public string MotDePasse { get; set; }
        [DataMember] public bool ModePassif { get; set; }
        [DataMember] public string Racine { get; set; }
        [DataMember] public string DossierFtp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial struct parametres
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Param1 { get; set; }
        [DataMember] public string Param2 { get; set; }
        [DataMember] public string Param3 { get; set; }
        [DataMember] public bool Traiter { get; set; }
        [DataMember] public byte[] Contenu { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class InfoFichierFtp : ParametresFtp
    {
        [DataMember] public parametres[] Fichiers { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class InfoReponse
    {
        [DataMember] public string Message { get; set; }
        [DataMember] public parametres[] Fichiers { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ParametresReception : InfoFichierFtp
    {
        [DataMember] public string NomFichierTmp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ParametresReceptionReprise : ParametresFtp
    {
        [DataMember] public string NomFichierTmp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class InfoFichierReception
    {
        [DataMember] public byte[] Contenu { get; set; }
        [DataMember] public parametres[] Fichiers { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ParametresExisteFichier : ParametresFtp
    {
        [DataMember] public string NomFichier { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ParametresCommande : ParametresFtp
    {
        [DataMember] public string Commande { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class ReceptionMiseAjourRequest
    {
        [DataMember] public string Version { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract]
    public partial class InfoFichier
    {
        [DataMember] public string NomFichier { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public byte[] Contenu { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ComWin32ServiceClient : System.ServiceModel.ClientBase<IComWin32Service>, IComWin32Service
    {
        public ComWin32ServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public bool TestService() { return Channel.TestService(); }

        public bool TestNumeroMicro(string numeroMicro) { return Channel.TestNumeroMicro(numeroMicro); }

        public bool ExisteMiseAJour(string version) { return Channel.ExisteMiseAJour(version); }

        public InfoFichier ReceptionMiseAjour(ReceptionMiseAjourRequest request) { return Channel.ReceptionMiseAjour(request); }

        public bool ExecuteCommande(ParametresCommande commande) { return Channel.ExecuteCommande(commande); }

        public InfoReponse EnvoiFTP(InfoFichierFtp request) { return Channel.EnvoiFTP(request); }

        public string PreparerReception() { return Channel.PreparerReception(); }

        public InfoFichierReception ReceptionFTP(ParametresReception request) { return Channel.ReceptionFTP(request); }

        public void TerminerReception(string nomFichierTmp) { Channel.TerminerReception(nomFichierTmp); }

        public bool ExisteFichier(ParametresExisteFichier existeFichier1) { return Channel.ExisteFichier(existeFichier1); }

        public long TailleFichier(ParametresExisteFichier fichier) { return Channel.TailleFichier(fichier); }

        public string[] ListeFichiers(ParametresExisteFichier fichier) { return Channel.ListeFichiers(fichier); }

        public InfoFichierReception ReceptionFTPReprise(ParametresReceptionReprise request) { return Channel.ReceptionFTPReprise(request); }

        public void InfoPoste(string numeroPoste, string plateforme, string servicePack, string versionOS, string typeOS, string resolutionEcran, string versionNetCourante, string listeNetInstalle, string versionLogicielComm)
        {
            Channel.InfoPoste(numeroPoste, plateforme, servicePack, versionOS, typeOS, resolutionEcran, versionNetCourante, listeNetInstalle, versionLogicielComm);
        }
    }
}
