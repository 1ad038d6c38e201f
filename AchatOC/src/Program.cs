using System;
using System.Resources;
using System.Windows.Forms;

namespace AchatOC
{
    static class Program
    {
        /// <summary>
        /// The string table of every form and message.
        /// </summary>
        public static ResourceManager g_resMan;
        public static CFormat g_format;
        public static CExport g_export;
        public static CImport g_import;
        /// <summary>
        /// Tunnel to the device on the last-used serial port.
        /// </summary>
        public static CAdapter g_curAdapter;
        public static CCom2Device g_com2Device;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            g_resMan = new ResourceManager("AchatOC.Strings", typeof(Program).Assembly);
            g_format = new CFormat();
            g_export = new CExport();
            g_import = new CImport();
            g_curAdapter = new CAdapter();
            g_com2Device = new CCom2Device();

            // Without the device the program still starts; the port can be chosen in the
            // interface settings.
            if (!g_com2Device.DEVConnect())
            {
                MessageBox.Show(string.Format(g_resMan.GetString("strErrOpenCOMPort"), Environment.NewLine),
                    g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            Application.Run(new Form1());
        }
    }
}
