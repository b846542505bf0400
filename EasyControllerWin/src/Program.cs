/*
 * Runs the application only when no other process with the same name exists. It fades in a splash
 * screen, holds it, closes it and then runs the main form's message loop.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace EasyControllerWin
{
    internal static class Program
    {
        private static int SpeedSplash = 30;
        private static SplashScreen ss;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // The current process is in this list too, so a length above one means another copy is
            // already running.
            if (processes.Length > 1)
            {
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ss = new SplashScreen();
            ss.Opacity = 0;
            ss.Show();
            // Opacity rises by 0.03 about every 30 ms, so the fade takes about 34 steps. DoEvents
            // lets the splash repaint, because no message loop runs yet.
            while (ss.Opacity < 1)
            {
                Thread.Sleep(SpeedSplash);
                Application.DoEvents();
                ss.Opacity += 0.03;
            }
            Thread.Sleep(1000);
            ss.Close();
            Application.Run(new Main());

        }

    }
}
