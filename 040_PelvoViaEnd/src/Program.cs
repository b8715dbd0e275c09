using System;
using System.Windows.Forms;

namespace PelvoVia.End
{
    /// <summary>
    /// Start of the end-of-trial tool: PelvoVia.End.exe /ini=&lt;full path of the product's Version.ini&gt;.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(PgmEnd.GetPgmEnd(args));
        }
    }
}
