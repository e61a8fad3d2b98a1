using System.Net.NetworkInformation;

namespace ComWin32V2
{
    static class TestInternet
    {
        /// <summary>
        /// Indique si ce poste a un réseau en état de marche, et l'inscrit au journal.
        /// </summary>
        public static bool EnLigne()
        {
            bool enLigne = NetworkInterface.GetIsNetworkAvailable();
            LogManager.Log(enLigne ? "Réseau disponible." : "Aucun réseau disponible.", new Parametres());
            return enLigne;
        }
    }
}
