using System;
using System.Windows.Forms;

namespace ComWin32V2
{
    static class Program
    {
        /// <summary>
        /// ComWin32V2.exe &lt;table de paramètres .dbf&gt; [AUTO] : AUTO lance le transfert dès que la fenêtre est active.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmCommunication(args.Length > 0 ? args[0] : "", args.Length > 1 && args[1].ToUpper() == "AUTO"));
        }
    }
}
