using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The codes of box 12 of the W-2 form with their descriptions, as the tax file lists them in
    /// a section of its own (the code as key, the description as value); codes the file does not
    /// describe are left out.
    /// </summary>
    public class W2Box12IRSCodeList : List<W2Box12IRSCode>
    {
        // The codes the IRS defines for box 12.
        private static readonly string[] s_codes =
        {
            "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "Q", "R", "S", "T",
            "V", "W", "Y", "Z", "AA", "BB", "DD", "EE", "FF", "GG", "HH", "II",
        };

        public W2Box12IRSCodeList(string section, string file)
        {
            foreach (string code in s_codes)
            {
                StringBuilder description = new StringBuilder(255);
                Win32.GetPrivateProfileString(section, code, string.Empty, description, 255, file);
                if (description.Length > 0)
                {
                    Add(new W2Box12IRSCode(code, description.ToString()));
                }
            }
        }
    }
}
