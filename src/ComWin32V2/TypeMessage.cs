namespace ComWin32V2
{
    public static class TypeMessage
    {
        /// <summary>
        /// L'icône d'une ligne du journal.
        /// </summary>
        public enum Icone
        {
            Aucun,
            Infos,
            Erreur,
            NouvelleTentative,
            Avertissement
        }
    }
}
