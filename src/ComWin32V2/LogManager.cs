/*
 * Appends one line per message to comwin32.log beside the executable; Trace writes only when the
 * given Parametres has Trace set.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ComWin32V2
{
    /// <summary>
    /// Le journal comwin32.log, à côté du programme.
    /// </summary>
    public static class LogManager
    {
        private static readonly object verrou = new object();

        public static void Log(string message, Parametres parametres)
        {
            // The lock serializes appends from concurrent threads, so lines from two callers are
            // not mixed.
            lock (verrou)
            {
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "comwin32.log"),
                    string.Format("{0:dd/MM/yyyy HH:mm:ss} {1}\r\n", DateTime.Now, message));
            }
        }

        public static void Trace(string origine, string message, Parametres parametres)
        {
            if (parametres.Trace)
            {
                Log(origine + " : " + message, parametres);
            }
        }
    }
}
