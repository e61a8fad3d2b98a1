namespace ComWin32V2.ServiceComWin32
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceComWin32.IComWin32Service")]
    public interface IComWin32Service
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/TestService", ReplyAction="http://tempuri.org/IComWin32Service/TestServiceResponse")]
        bool TestService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/TestNumeroMicro", ReplyAction="http://tempuri.org/IComWin32Service/TestNumeroMicroResponse")]
        bool TestNumeroMicro(string numeroMicro);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ExisteMiseAJour", ReplyAction="http://tempuri.org/IComWin32Service/ExisteMiseAJourResponse")]
        bool ExisteMiseAJour(string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ReceptionMiseAjour", ReplyAction="http://tempuri.org/IComWin32Service/ReceptionMiseAjourResponse")]
        InfoFichier ReceptionMiseAjour(ReceptionMiseAjourRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ExecuteCommande", ReplyAction="http://tempuri.org/IComWin32Service/ExecuteCommandeResponse")]
        bool ExecuteCommande(ParametresCommande commande);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/EnvoiFTP", ReplyAction="http://tempuri.org/IComWin32Service/EnvoiFTPResponse")]
        InfoReponse EnvoiFTP(InfoFichierFtp request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/PreparerReception", ReplyAction="http://tempuri.org/IComWin32Service/PreparerReceptionResponse")]
        string PreparerReception();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ReceptionFTP", ReplyAction="http://tempuri.org/IComWin32Service/ReceptionFTPResponse")]
        InfoFichierReception ReceptionFTP(ParametresReception request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/TerminerReception", ReplyAction="http://tempuri.org/IComWin32Service/TerminerReceptionResponse")]
        void TerminerReception(string nomFichierTmp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ExisteFichier", ReplyAction="http://tempuri.org/IComWin32Service/ExisteFichierResponse")]
        bool ExisteFichier(
                    [System.ServiceModel.MessageParameterAttribute(Name="existeFichier")] 
                    ParametresExisteFichier existeFichier1);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/TailleFichier", ReplyAction="http://tempuri.org/IComWin32Service/TailleFichierResponse")]
        long TailleFichier(ParametresExisteFichier fichier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ListeFichiers", ReplyAction="http://tempuri.org/IComWin32Service/ListeFichiersResponse")]
        string[] ListeFichiers(ParametresExisteFichier fichier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/ReceptionFTPReprise", ReplyAction="http://tempuri.org/IComWin32Service/ReceptionFTPRepriseResponse")]
        InfoFichierReception ReceptionFTPReprise(ParametresReceptionReprise request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IComWin32Service/InfoPoste", ReplyAction="http://tempuri.org/IComWin32Service/InfoPosteResponse")]
        void InfoPoste(string numeroPoste, string plateforme, string servicePack, string versionOS, string typeOS, string resolutionEcran, string versionNetCourante, string listeNetInstalle, string versionLogicielComm);
    }
}
