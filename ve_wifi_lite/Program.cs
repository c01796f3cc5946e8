/*
 * Starts the main form once per session, refusing a second copy through a named mutex and showing
 * the message of any unhandled exception in a dialog.
 */
using System;
using System.Windows.Forms;

namespace ve_wifi_lite
{
    static class Program
    {
        private static System.Threading.Mutex s_Mutex;

        [STAThread] 
        static void Main()
        {
			System.Threading.Thread.CurrentThread.Name = "GUI Thread";
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ManejadorDeErroresGraves);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Boolean firstRun;
            // The static field keeps the mutex referenced while the form runs; firstRun is false
            // when another process in this session already created the name.
            s_Mutex = new System.Threading.Mutex(false, "Local\\WIFI Lite{c974ef59-12f0-4f95-b207-883eb20f1ddf}", out firstRun);
            if( !firstRun ) {
                MessageBox.Show("Ya hay una instancia de la aplicación en ejecución.", "Error");
                return;
            }

            Application.Run(new Form1());
        }

        private static void ManejadorDeErroresGraves(Object sender, UnhandledExceptionEventArgs args)
        {
            // The last open form owns the dialog, or nothing when none is open.
            IWin32Window owner = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
            MessageBox.Show(owner, "\"" + ((Exception)args.ExceptionObject).Message + "\"\n\nLa aplicación se cerrará." , "Error fatal:");
        } 
    }
}
