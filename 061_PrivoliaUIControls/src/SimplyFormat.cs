using System;
namespace Privolia.UI.Controls
{
    /// <summary>
    /// Display formatting for numbers, postal codes, addresses and file names. Separators and the
    /// currency symbol come from the home currency of Sage50UIControlSupport.Instance.
    /// </summary>
    public class SimplyFormat
    {
        public const int NODELIM = 0;		// NODELIM, CSV, TAB, SPACE
        public const uint PADGRAYL = 0x0001;	// pad float with zeroes on left
        public const uint NOTRAILZ = 0x0002;	// Don't show trailing zeroes
        public const uint USECOMMA = 0x0004;	// float format should use a comma
        public const uint DOLLSIGN = 0x0008;	// use the currency sign
        public const uint LONGDATE = 0x0010;	// use a long date format
        public const uint UNDERL = 0x0020;	// used as an underline format
        public const uint DASHFLT = 0x0040;	// dash doesn't print the same
        public const uint TRAIL1Z = 0x0100;	// one trailing zero
        public const uint TRAIL2Z = 0x0200;	// two trailing zeroes
        public const uint TRAIL3Z = 0x0400;	// three trailing zeroes
        public const uint TRAIL4Z = 0x0800;	// Four trailing zeroes

        //
        // FormatPost
        //
        public static string FormatPost(string postal)
        {
            int length, i;
            string newPost = postal;

            length = postal.Length;
            switch (length)
            {
                // probably a canadian post code
                case 6:
                    // Must be any combination of ALNUMLET
                    if (char.IsLetter(postal[0]) && char.IsDigit(postal[1]) && char.IsLetter(postal[2]) &&
                        char.IsDigit(postal[3]) && char.IsLetter(postal[4]) && char.IsDigit(postal[5]))
                    {
                        newPost = postal.Substring(0, 3);
                        newPost += " ";
                        newPost += postal.Substring(3);
                        newPost = newPost.ToUpper();
                    }
                    break;
                // probably an american zip code
                case 9:
                    // The loop leaves i at 9 only when all nine characters are digits.
                    for (i = 0; i < 9; i++)
                        if (!char.IsDigit(postal[i]))
                            break;
                    if (i == 9)
                    {
                        newPost = postal.Substring(0, 5);
                        newPost += "-";
                        newPost += postal.Substring(5);
                    }
                    break;
            }
            return (newPost);
        }

        public static double StringToDouble(string toConvert)
        {
            return Sage50UIControlSupport.StringToDouble(toConvert, Sage50UIControlSupport.Instance.GetHomeCurrency().DecSep.ToString());
        }

        //
        // FormatFloat
        //
        public static string FormatFloat(double num, int decs, uint ctrl)
        {
            if (num < 0)
                num = -num;

            if (decs > 0)
                num = num * Math.Pow(10.0, decs);

            // The decimal conversion throws when the scaled value is beyond decimal's range. A
            // fraction left after scaling is rounded away, so the digit string carries no '.'.
            decimal strNum = Math.Round((decimal)num, 0, MidpointRounding.AwayFromZero);

            string szTemp = strNum.ToString();

            FormatFloatStr(ref szTemp, decs, ctrl, Sage50UIControlSupport.Instance.GetHomeCurrency().ThouSep, Sage50UIControlSupport.Instance.GetHomeCurrency().DecSep);

            return (szTemp);
        }

        //
        // FormatNegFloat
        //
        public static string FormatNegFloat(double num, short decs, uint ctrl)
        {
            // Rounds first, so the sign test and the digits use the same value. A value that
            // rounds to zero gets no minus sign.
            string szReturn = "";
            //round to the requested number of decimals
            num = Sage50UIControlSupport.DiscardDecs(num, decs);

            szReturn = FormatFloat(num, decs, ctrl);
            if (num < 0.0)
            {
                szReturn = szReturn.Insert(0, "-");
            }

            return (szReturn);
        }

        public static string GetDashString()
        {
            return (" - ");
        }


        public static string FormatDigits(string str)
        {
            string ret = "";
            char[] chr = str.ToCharArray();
            for (int i = 0; i < str.Length; i++)
            {
                if (char.IsDigit(chr[i]))
                    ret += chr[i];
            }
            return (ret);
        }


        /// <summary>
        /// Expects str to be digits only, with the last decs digits being the fraction. It pads
        /// with leading zeros until there is at least one integer digit. For example "5" with decs
        /// 2 becomes "0.05", and "123456" with decs 2 and USECOMMA becomes "1,234.56".
        /// </summary>
        public static void FormatFloatStr(ref string str, int decs, uint ctrl, char thouSep, char decSep)
        {
            int i = decs - str.Length + 1;
            for (int j = 0; j < i; j++)
                str = str.Insert(0, "0");
            int k = str.Length - decs;
            if (decs > 0)
                str = str.Insert(k, decSep.ToString());

            // The trailing-zero flags strip zeros from the fraction and then pad back to the
            // smallest count requested. If decs is 0, then k equals the length and s2 is empty.
            if (((ctrl & NOTRAILZ) > 0) || ((ctrl & TRAIL1Z) > 0) || ((ctrl & TRAIL2Z) > 0) || ((ctrl & TRAIL3Z) > 0) || ((ctrl & TRAIL4Z) > 0))
            {
                string s1 = str.Substring(0, k);
                string s2 = (k + 1 < str.Length) ? str.Substring(k + 1) : String.Empty;
                s2 = s2.TrimEnd(new char[] { '0' });
                int nTrails = 0;
                int nLen = s2.Length;
                // The lowest TRAILnZ flag set wins, and it applies only when decs allows that many
                // places.
                if (((ctrl & TRAIL1Z) > 0) && (decs >= 1))
                    nTrails = 1;
                else
                    if (((ctrl & TRAIL2Z) > 0) && (decs >= 2))
                    nTrails = 2;
                else
                        if (((ctrl & TRAIL3Z) > 0) && (decs >= 3))
                    nTrails = 3;
                else
                            if (((ctrl & TRAIL4Z) > 0) && (decs >= 4))
                    nTrails = 4;

                if (nTrails > 0)
                {
                    if (nLen < nTrails)
                        s2 = s2.PadRight(nTrails, '0');
                }

                if (s2.Length > 0)
                    str = s1 + decSep.ToString() + s2;
                else
                    str = s1;
            }

            // k still points at the decimal position, so the groups of three are counted back from
            // there.
            if (((ctrl & USECOMMA) > 0) && (thouSep != 0))
            {
                k -= 3;
                while (k > 0)
                {
                    str = str.Insert(k, thouSep.ToString());
                    k -= 3;
                }
            }

            string s = Sage50UIControlSupport.Instance.GetHomeCurrency().Symbol;
            if (((ctrl & DOLLSIGN) > 0) && (s.Length > 0))
                if (Sage50UIControlSupport.Instance.GetHomeCurrency().IsSymbolLeading())
                    str = Sage50UIControlSupport.Instance.GetHomeCurrency().Symbol + str;
                else
                    str = str + Sage50UIControlSupport.Instance.GetHomeCurrency().Symbol;
        }

    

        // convert a full path file name so it may be displayed on a dialog
        public static string FormatCompanyFileName(string fullPathFileName, short maximumLength)
        {
            string fileName = "";
            string location = "";

            //split drive letter from the location
            int index = fullPathFileName.IndexOf(@"\");
            location = fullPathFileName.Substring(0, index + 1);
            string tempLocation = fullPathFileName.Substring(index + 1);
            if (tempLocation.Length > maximumLength + 4)
            {
                index = tempLocation.LastIndexOf(@"\");
                if (index != -1)
                {
                    fileName = tempLocation.Substring(index + 1);
                    tempLocation = tempLocation.Substring(0, index + 1);
                }
                else
                {
                    fileName = tempLocation;
                    tempLocation = "";
                }
                // if the file name is too long, trim it and add an ellipsis
                if (fileName.Length > maximumLength + 4)
                    fileName = fileName.Substring(0, maximumLength - 3) + "...";

                // add the location
                if (tempLocation.Length > 0)
                {
                    int remainingBuffer = maximumLength - fileName.Length;
                    // Start directory search after the C:\
                    index = tempLocation.IndexOf(@"\", 1);
                    // For each directory, check the length of the directory compared to the length left in the buffer.
                    // If the remaining space is less than the directory name, insert "..." instead of the directory
                    while (index > 0 && remainingBuffer >= index)
                    {
                        // add the directory and decrement the remaining buffer length
                        location += tempLocation.Substring(0, index + 1);
                        tempLocation = tempLocation.Substring(index + 1);
                        remainingBuffer -= (index + 1);
                        index = tempLocation.IndexOf(@"\");

                    }
                    // once the length is shorter than buffer length or no more slashes in structure, if
                    // there's not enough room in the buffer, add the "...", otherwise add the rest of the structure.
                    if (-1 == index &&
                        remainingBuffer >= tempLocation.Length)
                        location += tempLocation;
                    else
                        location += "...";

                    // The kept part ends in a backslash or in "...", so the backslash added here
                    // may double an existing one.
                    location = location + @"\";
                }

                // finally add the file name
                location += fileName;
                return location;
            }
            else // it will fit without trimming
                return fullPathFileName;
        }


        // this function provides the correct string to the status bar
        // up to a certain point the string doesn't need formatting, but
        // if the string is longer than 260 characters, it is trimmed to
        // 257 characters followed by an ellipsis.
        public static string FormatCompanyFileStatusString(string fileName)
        {
            // Strings up to 260 characters pass through unchanged. Longer ones are cut to 257
            // characters plus "...", which is exactly 260.
            if (fileName.Length <= 260)
                return fileName;
            else
            {   //Trim the string to 257 characters followed by 3 characters "..."
                return fileName.Substring(0, 257) + "...";
            }
        }

        // Format the address information (Country City, Province, Postal Code)
        public static string FormatCityProvince(string city, string province)
        {
            if (city.Length > 0)
            {
                if (province.Length > 0)
                    return city + ", " + province;
                else
                    return city;
            }
            else
                return province;
        }

        public static string FormatCityProvincePostal(string city, string province, string postal)
        {
            string buffer = FormatCityProvince(city, province);

            if (postal.Length > 0)
            {
                if (buffer.Length > 0)
                    return buffer + "  " + FormatPost(postal);
                else
                    return FormatPost(postal);
            }
            else
                return buffer;
        }

        /// <summary>
        /// An empty postal code still gets the trailing space after the country.
        /// </summary>
        public static string FormatCountryPostal(string country, string postal)
        {
            if (country.Length > 0)
                return country + " " + FormatPost(postal);
            else
                return FormatPost(postal);
        }
    }
}
