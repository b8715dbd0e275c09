/*
 * Supplies static helpers for text wrapping, alignment, embedded bitmaps and number parsing and
 * rounding, plus a default implementation of the support interface that other controls reach
 * through the replaceable static Instance. Text wrapping works in two layers: GetStringRows splits
 * text at line breaks and hands each piece to GetSingleStringRows, which measures growing prefixes
 * with TextRenderer against a pixel width. StringToDouble and DiscardDecs parse and round amounts
 * using a caller-supplied decimal symbol. The instance members answer with constants, the current
 * culture or the clock, and hand out new UserContainerNULL, ColumnStateNULL and CurrencyInfoNULL
 * objects.
 */
namespace Privolia.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Privolia.UI.Controls.GridView;
    public class Sage50UIControlSupport : ISage50UIControlSupport
    {
        private static ISage50UIControlSupport m_instance;

        /// <summary>
        /// Created lazily on first read; the setter lets another implementation serve every later
        /// caller, and assigning null makes the next read build a fresh default instance.
        /// </summary>
        public static ISage50UIControlSupport Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new Sage50UIControlSupport();
                return m_instance;
            }
            set
            {
                m_instance = value;
            }
        }

        // bitmaps
        public static Bitmap GetBitmapByFileName(string filename)
        {
            // The name is looked up among this assembly's embedded resources under the
            // Privolia.UI.Controls.Resources. prefix, so it must match exactly, extension
            // included; GetManifestResourceStream returns null when nothing matches.
            Assembly ass = Assembly.GetExecutingAssembly();
            System.IO.Stream st = ass.GetManifestResourceStream("Privolia.UI.Controls.Resources." + filename);
            return new Bitmap(st);
        }

        /// <summary>
        /// Left, and any value other than Center or Right, maps to the left column of the chosen
        /// row.
        /// </summary>
        public static DataGridViewContentAlignment ConvertAlignment(HorizontalAlignment alignment, bool useTop)
        {
            if (useTop)
            {
                if (alignment == HorizontalAlignment.Center) return DataGridViewContentAlignment.TopCenter;
                else if (alignment == HorizontalAlignment.Right) return DataGridViewContentAlignment.TopRight;
                else return DataGridViewContentAlignment.TopLeft;
            }
            else
            {
                if (alignment == HorizontalAlignment.Center) return DataGridViewContentAlignment.MiddleCenter;
                else if (alignment == HorizontalAlignment.Right) return DataGridViewContentAlignment.MiddleRight;
                else return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        public static List<string> GetStringRows(string str, int width, Font font)
        {
            string[] seperator = new string[1] { Environment.NewLine };

            // Splitting on the whole Environment.NewLine string keeps empty lines, so a text with
            // two consecutive line breaks between "a" and "b" yields three pieces, the middle one
            // empty.
            string[] tmps = str.Split(seperator, StringSplitOptions.None);

            List<string> all = new List<string>();

            for (int i = 0; i < tmps.Length; i++)
            {
                List<string> singleList = GetSingleStringRows(tmps[i], width, font);
                // An empty source line wraps to no rows, so one empty row is added to keep blank
                // lines in the output.
                if (singleList.Count == 0) singleList.Add("");
                for (int j = 0; j < singleList.Count; j++)
                {
                    string s = singleList[j];
                    //Since each lines added in next loop do not include the seperator, 
                    //add seperator to the end of the lines that are breaked from the lines without seperator, except the last line.
                    if (j == singleList.Count - 1 && i != tmps.Length - 1) s += Environment.NewLine;
                    all.Add(s);
                }
            }

            return all;
        }

        /// <summary>
        /// Greedy wrap of text without line breaks: characters are appended one at a time and the
        /// whole prefix is re-measured each time. all always ends with a placeholder and i is its
        /// count, so all[i - 2] is the row just closed and all[i - 1] the row being filled. Empty
        /// input returns an empty list.
        /// </summary>
        public static List<string> GetSingleStringRows(string str, int width, Font font)
        {
            List<string> all = new List<string>();
            all.Add("");
            int i = 1;
            string tmp="";

            for (int j = 0; j < str.Length; j++)
            {
                char c = str[j];
                tmp = tmp + c.ToString();
                if (TextRenderer.MeasureText(tmp, font).Width > width)
                {
                    all.Add("");
                    i++;
                    // Breaks after the last space, which stays on the finished row: "hello wor"
                    // becomes the row "hello " and "wor" carries on. If that space is the final
                    // character, the whole text becomes the row.
                    if (tmp.Contains(" "))
                    {
                        int k = tmp.LastIndexOf(' ');
                        if (k < tmp.Length - 1)
                        {
                            all[i - 2] = tmp.Substring(0, k + 1);
                            tmp = tmp.Substring(k + 1, tmp.Length - k - 1);
                        }
                        else
                        {
                            all[i - 2] = tmp;
                            tmp = "";
                        }

                    }
                    else
                    {
                        // With no space to break at, the whole accumulated text, including the
                        // character that overflowed, becomes the row, and one space directly after
                        // it is pulled onto that row so the next row does not start with it.
                        if (j != str.Length - 1 && str[j + 1] == ' ')
                        {
                            j++;
                            tmp += str[j];
                        }
                        all[i - 2] = tmp;
                        tmp = "";
                    }
                }
            }
            // The leftover text fills the last placeholder, which is dropped when empty so no
            // blank row trails the result.
            all[i - 1] = tmp;
            if (all[i - 1] == "") all.RemoveAt(i - 1);
            return all;
        }

        public static bool IsStringAllBlanks(string name)
        {
            return name == null || name.Trim() == "";
        }

        /// <summary>
        /// Keeps only digits and the decimal symbol, turned into '.', and parses that with
        /// invariant rules; separators and signs are dropped. With symbol ",", "-1.234,5" collects
        /// "1234.5" and returns -1234.5. No digits, or two or more decimal symbols, gives 0.
        /// </summary>
        public static double StringToDouble(string szFloater, string decimalSymbol)
        {
            double fNum = 0.0;
            short nTemp;
            bool bIsNegative;
            char cTemp;
            char cDecSymbol;
            char[] cChar;
            int nNumOfDecs = 0;
            System.Text.StringBuilder szTemp = new System.Text.StringBuilder("");

            // Only the first character counts; an empty symbol falls back to a space, which then
            // acts as the decimal point in the input.
            if (decimalSymbol.Length > 0)
                cDecSymbol = decimalSymbol.ToCharArray()[0];
            else
                cDecSymbol = ' ';
            // A minus sign anywhere in the string, not only at the front, makes the result
            // negative.
            bIsNegative = (szFloater.IndexOf('-') >= 0);
            cChar = szFloater.ToCharArray();

            for (nTemp = 0; nTemp < szFloater.Length; nTemp++)
            {
                cTemp = cChar[nTemp];
                //if it is a digit, store it
                if (char.IsDigit(cTemp))
                    szTemp.Append(cChar[nTemp]);
                //we are at a decimal - store it as the invariant decimal point
                else if (cDecSymbol == cChar[nTemp])
                {
                    szTemp.Append('.');
                    nNumOfDecs++;
                }
            }

            //if we have more than one decimal in the string, its a string (empty value)
            //if we have a valid double, convert the collected digits to a double
            if (((szTemp.Length - nNumOfDecs) > 0) && ((nNumOfDecs == 0) || (nNumOfDecs == 1)))
            {
                fNum = double.Parse(szTemp.ToString(), System.Globalization.NumberFormatInfo.InvariantInfo);
            }

            if (bIsNegative)
                return -fNum;
            return fNum;
        }

        /// <summary>
        /// Rounds half away from zero: 2.345 with decimals 2 scales to about 234.5, the floor of
        /// that plus 0.5 is 235, and the result is 2.35. The 1e-10 nudge lifts values that binary
        /// storage puts just under the half. Negative decimals leave the number unchanged.
        /// </summary>
        public static double DiscardDecs(double number, short decimals)
        {
            if (decimals >= 0)
            {
                double mp = Math.Pow(10.0, decimals);		// multiplier for desired decimals 
                number = number * mp;				// shift decimal point
                // Zero takes the second branch, where Ceiling(-0.5000000001) is -0, so the result
                // stays zero.
                if (number > 0.0d)
                    number = Math.Floor(number + 0.5 + 1e-10) / mp;	// add a half, round, divide
                else
                    number = Math.Ceiling(number - 0.5 - 1e-10) / mp;	// sub a half, round, divide
            }
            return number;
        }

        public int LongDateFormat
        {
            get { return 1; }
        }

        public int ShortDateFormat
        {
            get { return 1; }
        }

        public int ShortDateSeparator
        {
            get { return 1; }
        }

        public CultureInfo CultureInfoUsing
        {
            get
            {
                return CultureInfo.CurrentCulture;
            }
        }

        /// <summary>
        /// Both overloads return an empty string whatever file, key or language is asked for.
        /// </summary>
        public string GetString(string sFile, string sStringKey)
        {
            return "";
        }

        public string GetString(string sFile, string sStringKey, int language)
        {
            return "";
        }

        /// <summary>
        /// Returns without calling save.
        /// </summary>
        public void SaveGridColumns(TransactionMethod save)
        {
            return;
        }

        public IUserContainer CreateUserContainer()
        {
            return new UserContainerNULL();
        }
        public int GetCurrentUserID()
        {
            return 1;
        }

        public IColumnState CreateColumnState(int colId, int colSize)
        {
            return new ColumnStateNULL();
        }

        /// <summary>
        /// DateFormat.IsValidDate reports success through isValid; SimplyBaseDate.IsValidDate
        /// reaches this through Instance.
        /// </summary>
        public DateTime? IsValidDate(string dateStr, ref bool isValid)
        {
            return DateFormat.IsValidDate(dateStr, ref isValid);
        }

        public string GetCompanyName()
        {
            return "Mocking Company";
        }

        public bool ShowButtonInCell()
        {
            return true;
        }

        public bool UseLongDateOnScreen()
        {
            return false;
        }

        public int GetLanguageCode()
        {
            return 0;
        }

        public bool IsCompanyOpend()
        {
            return true;
        }

        /// <summary>
        /// Read from the local clock at each call, as is GetDefaultDate, which keeps the time of
        /// day.
        /// </summary>
        public int GetDefaultYear()
        {
            return DateTime.Now.Year;
        }

        public string FormatPhoneNumber(string phone)
        {
            return phone;

        }

        /// <summary>
        /// SimplyFormat reads DecSep, ThouSep, Symbol and IsSymbolLeading from the object returned
        /// here.
        /// </summary>
        public ICurrencyInfo GetHomeCurrency()
        {
            return new CurrencyInfoNULL();
        }

        public ICurrencyInfo CreateCurrencyInfo()
        {
            return new CurrencyInfoNULL();
        }

        /// <summary>
        /// Ignores the list; nothing is stored.
        /// </summary>
        public void SaveGridViewInfo(List<GridViewInfo> gridViewInfoList)
        {

        }


        public DateTime? GetDefaultDate()
        {
            return DateTime.Now;
        }
    }
}
