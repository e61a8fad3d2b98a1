namespace ComWin32V2.Properties
{
    /// <summary>
    /// Une classe de ressource fortement typée, pour la recherche de chaînes localisées, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ComWin32V2.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap engrenage24x24
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("engrenage24x24"))); }
        }

        internal static global::System.Drawing.Bitmap Fond_de_page_v1_vide_haut
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Fond_de_page_v1_vide_haut"))); }
        }

        internal static global::System.Drawing.Bitmap Fond_de_page_v1_vide1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Fond_de_page_v1_vide1"))); }
        }

        internal static global::System.Drawing.Bitmap logo_belterex_horiz
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("logo_belterex_horiz"))); }
        }

        internal static global::System.Drawing.Bitmap parametres
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("parametres"))); }
        }

        internal static global::System.Drawing.Bitmap teleassistance48x48
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("teleassistance48x48"))); }
        }
    }
}
