/*
 * Lists installed .NET Framework versions from the NDP registry key as "name version" pairs joined
 * by semicolons, or returns an empty string when that key is missing.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace ComWin32V2
{
    static class FrameworkManager
    {
        /// <summary>
        /// Les versions du .NET Framework installées, lues dans le registre.
        /// </summary>
        public static string GetVersionFromRegistry()
        {
            List<string> versions = new List<string>();
            using (RegistryKey ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                if (ndp != null)
                {
                    foreach (string nom in ndp.GetSubKeyNames())
                    {
                        using (RegistryKey cle = ndp.OpenSubKey(nom))
                        {
                            // A key without its own Version value falls back to its Full subkey,
                            // or to itself again, which leaves null; only keys whose name starts
                            // with v and that have a version are kept.
                            object version = cle.GetValue("Version") ?? (cle.OpenSubKey("Full") ?? cle).GetValue("Version");
                            if (nom.StartsWith("v") && version != null)
                                versions.Add(nom + " " + version);
                        }
                    }
                }
            }
            return string.Join(";", versions);
        }
    }
}
