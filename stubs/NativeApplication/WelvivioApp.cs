// Stands in for the native main program that 111's start runs (the host's application object, its
// main frame and the dashboard window; PAWLegacy, DbEngine, PAWMFC, ...), which is not in this
// repository. It does what the native program does towards the managed parts, and no more:
//  - it starts the session through the host image's hand-offs (071's Module1, see HostImage):
//    AppSession_Initialize as the main application, Init_DBServer, SetupConnectionInfo with the global
//    database ("GLOBAL": the one of the INI's [Lib] DATAPATH, found as 107's API open finds it, by its
//    name's prefix and data path in the engine's database directory) and with the company database, then
//    opens the company given on the command line (the company's database name in the engine's database
//    directory, through the engine stand-in);
//  - it makes a main window whose handle goes to SetMainWindowHandle and whose queue takes the
//    messages that the managed parts post (see MainFrame), and it hosts the dashboard (NavMgr) in it
//    as the native dashboard window did;
//  - with a DialogID on the command line it opens that screen through ZenvatoWindowManager;
//  - while the loop is idle it calls OnApplicationIdle.
// The database server and login of the global and company databases come from the product INI file (see
// stubs/NativeHost/host.h), section [Database], keys Server (default localhost), User and Password.
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;

namespace PAWLegacy
{
    public static class WelvivioApp
    {
        private const string NativeHost = "libzenvato_nativehost.so";

        [DllImport(NativeHost, CharSet = CharSet.Ansi)]
        private static extern void host_ini_read(string section, string key, string def, StringBuilder buffer, uint size);

        /// <summary>The main window while the program runs.</summary>
        public static MainFrame MainFrame { get; private set; }

        /// <summary>Raised on the main window's thread once the company is open and the dashboard up.</summary>
        public static event EventHandler Started;

        internal static string Server, Database, DbUser, DbPassword;

        internal static string Ini(string key, string def, string section = "Database")
        {
            StringBuilder value = new StringBuilder(1024);
            host_ini_read(section, key, def, value, (uint)value.Capacity);
            return value.ToString();
        }

        /// <summary>
        /// The native program's run: args are the company (its database name) and optionally the
        /// DialogID (name or number) of a screen to open. Returns the program's exit code.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Welvivio <company> [DialogID]");
                return 2;
            }
            DialogID? dialog = null;
            if (args.Length > 1)
            {
                DialogID id;
                if (!Enum.TryParse(args[1], true, out id) || !Enum.IsDefined(typeof(DialogID), id))
                {
                    Console.Error.WriteLine("unknown DialogID: " + args[1]);
                    return 2;
                }
                dialog = id;
            }

            if ((int)HostImage.Call("AppSession_Initialize", (int)APP_TYPE_ENUM.ZENVATO) != 0)
            {
                Console.Error.WriteLine("the session did not start");
                return 1;
            }
            Server = Ini("Server", "localhost");
            Database = args[0];
            DbUser = Ini("User", "");
            DbPassword = Ini("Password", "");
            HostImage.Call("Init_DBServer", Server);
            string global = DatabaseInfoDLO.GetZenvatoGlobalDbName(Server, System.IO.Path.GetFullPath(Ini("DATAPATH", "", "Lib")));
            HostImage.Call("SetupConnectionInfo", Server, global, DbUser, DbPassword, "GLOBAL");
            MainWindowCalls.Register();

            using (MainFrame frame = new MainFrame())
            {
                MainFrame = frame;
                frame.Load += (s, e) =>
                {
                    try
                    {
                        if (!frame.OpenCompany())
                        {
                            frame.ExitCode = 1;
                            frame.Close();
                            return;
                        }
                        if (dialog.HasValue)
                            frame.OpenScreen(dialog.Value);
                    }
                    catch (Exception ex)
                    {
                        // The native program reports a failed start and ends.
                        Console.Error.WriteLine(ex);
                        frame.ExitCode = 1;
                        frame.BeginInvoke((Action)frame.Close);
                        return;
                    }
                    Started?.Invoke(frame, EventArgs.Empty);
                };
                Application.Idle += OnIdle;
                try
                {
                    Application.Run(frame);
                }
                finally
                {
                    Application.Idle -= OnIdle;
                    MainFrame = null;
                }
                return frame.ExitCode;
            }
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            HostImage.Call("OnApplicationIdle");
        }

        /// <summary>
        /// The company's folder: the data path that the engine's database directory gives for its
        /// database name.
        /// </summary>
        internal static string CompanyPath()
        {
            return PervasiveDTISession.GetDataPathFromDBN(Server, Database);
        }
    }
}
