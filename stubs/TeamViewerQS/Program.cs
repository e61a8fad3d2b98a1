// Remplaçant du programme d'assistance à distance TeamViewerQS.exe, que le bouton Assistance lance à côté de ComWin32V2.exe :
// il n'ouvre aucune session ; il inscrit son lancement dans TeamViewerQS.log de son dossier de travail et le montre dans une fenêtre.
using System;
using System.IO;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        File.AppendAllText("TeamViewerQS.log", DateTime.Now + " : assistance à distance démarrée." + Environment.NewLine);
        Form fenetre = new Form { Text = "Assistance à distance (remplaçant)", Width = 400, Height = 120 };
        fenetre.Controls.Add(new Label { Text = "Programme d'assistance démarré.", Dock = DockStyle.Fill });
        Application.Run(fenetre);
    }
}
