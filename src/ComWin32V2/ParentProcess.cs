using System.Diagnostics;
using System.IO;

namespace ComWin32V2
{
    static class ParentProcess
    {
        /// <summary>
        /// Le nom du processus qui a lancé celui-ci, vide s'il est introuvable.
        /// </summary>
        public static string nomApplication()
        {
            try
            {
                int idParent;
                if (File.Exists("/proc/self/stat"))
                {
                    // Sous Mono, le compteur « Creating Process ID » répond 0 : le parent se lit dans /proc.
                    string stat = File.ReadAllText("/proc/self/stat");
                    idParent = int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
                }
                else
                {
                    using (PerformanceCounter compteur = new PerformanceCounter("Process", "Creating Process ID", Process.GetCurrentProcess().ProcessName))
                    {
                        idParent = (int)compteur.NextValue();
                    }
                }
                return Process.GetProcessById(idParent).ProcessName;
            }
            catch
            {
                return "";
            }
        }
    }
}
