// Stand-in for the presentation host's program: `PowerPoint.exe [--powercamwin] [--mic-level N]
// [deck.pptx]` loads the add-in, opens the deck and runs the main window.
using System;
using System.Windows.Forms;

namespace PowerPointStub
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string path = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--powercamwin")
                {
                    // The maker's main program, listening for slide titles, can't run here.
                    PptApplication.RegisterPowerCamWin(text => Console.WriteLine("PowerCamWin: " + text));
                }
                else if (args[i] == "--mic-level" && i + 1 < args.Length)
                {
                    Environment.SetEnvironmentVariable("WIN32STUB_MIC_LEVEL", args[++i]);
                }
                else
                {
                    path = args[i];
                }
            }
            Application.EnableVisualStyles();
            PptApplication app = new PptApplication();
            app.Connect();
            if (path != null)
            {
                app.Open(path);
            }
            Application.Run(app.MainForm);
            return 0;
        }
    }
}
