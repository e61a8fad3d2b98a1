using System.Diagnostics;
using System.IO;

namespace ComWin32V2
{
    static class ProgrammeManager
    {
        /// <summary>
        /// Lance le programme trouvé dans le dossier, avec ce dossier pour dossier de travail, et l'attend si demandé.
        /// </summary>
        public static void ExecuterProgramme(string programme, string dossier, bool attendre)
        {
            using (Process processus = Process.Start(new ProcessStartInfo(Path.Combine(dossier, programme)) { WorkingDirectory = dossier, UseShellExecute = false }))
            {
                if (attendre)
                    processus.WaitForExit();
            }
        }
    }
}
