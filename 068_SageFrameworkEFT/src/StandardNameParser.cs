/*
 * Splits a free-text full name into prefix, first name, middle initial, last name and suffix.
 * Parse resets every part to empty, strips punctuation, splits on spaces and tabs, and drops empty
 * tokens. It then peels known titles and suffixes off the ends before taking first, last and
 * middle names from what is left. The title and suffix lists are virtual, so a subclass can change
 * what counts as either. Results stay in the properties until the next Parse, so one instance
 * holds one name at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sage.Framework.EFT
{
    public class StandardNameParser
    {
        #region Member Variables

        /// <summary>
        /// Backing field for MiddleInitial, whose setter keeps at most one character.
        /// </summary>
        private String m_middle;

        #endregion

        #region Constuctors

        public StandardNameParser()
        {
            this.ResetNameParts();

        }

        #endregion

        #region Standard Name/Attribute Convenience Accessors

        public String Prefix { get; private set; }
        public String FirstName { get; private set; }
        public String MiddleInitial
        {
            get
            {
                return m_middle;
            }
            private set
            {
                // Null or empty is stored as given; "Quincy" is stored as "Q".
                if (String.IsNullOrEmpty(value))
                {
                    m_middle = value;
                }
                else
                {
                    m_middle = value.Substring(0, 1);
                }
            }
        }

        public String LastName { get; private set; }
        public String Suffix { get; private set; }

        #endregion

        #region Name Parsing

        /// <summary>
        /// Returns a new array on each access. Matching ignores case and one trailing dot, so "dr."
        /// and "Dr" both match DR.
        /// </summary>
        protected virtual String[] ValidPrefixes
        {
            get { return new String[] { "CAPT", "DR", "LT", "MISS", "MR", "MRS", "MS", "PHD", "PROF", "REV" }; }
        }

        protected virtual String[] ValidSuffixes
        {
            get { return new String[] { "JR", "SR", "I", "II", "III", "IV", "V" }; }
        }

        /// <summary>
        /// Called by the constructor and at the start of every Parse, so no part carries over from
        /// a previous name.
        /// </summary>
        private void ResetNameParts()
        {
            this.Prefix = String.Empty;
            this.FirstName = String.Empty;
            this.MiddleInitial = String.Empty;
            this.LastName = String.Empty;
            this.Suffix = String.Empty;
        }

        /// <summary>
        /// String.Compare with ignoreCase true uses the current culture. A token of "." becomes ""
        /// and matches nothing.
        /// </summary>
        private Boolean IsPrefix(String token)
        {
            String[] validPrefixes = this.ValidPrefixes;
            String tokenfname;
            if (token.EndsWith("."))
            {
                tokenfname = token.Substring(0, token.Length - 1);
            }
            else
            {
                tokenfname = token;
            }

            foreach (String prefix in validPrefixes)
            {
                if (String.Compare(prefix, tokenfname, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private Boolean IsSuffix(String token)
        {
            String[] validSuffixes = this.ValidSuffixes;
            String tokenfname;
            if (token.EndsWith("."))
            {
                tokenfname = token.Substring(0, token.Length - 1);
            }
            else
            {
                tokenfname = token;
            }

            foreach (String suffix in validSuffixes)
            {
                if (String.Compare(suffix, tokenfname, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps tokens that are neither null, empty nor equal to a delimiter. "John  Smith" split
        /// with StringSplitOptions.None gives "John", "", "Smith", and the empty token is dropped
        /// here.
        /// </summary>
        protected List<String> RemoveEmptyTokens(String[] tokens, String[] delimiters)
        {
            List<String> retval = new List<String>();
            List<String> delimitersl = new List<String>();
            delimitersl.AddRange(delimiters);

            foreach (String token in tokens)
            {
                if (!String.IsNullOrEmpty(token) && !delimitersl.Contains(token))
                {
                    retval.Add(token);
                }
            }

            return retval;
        }

        /// <summary>
        /// Removes every occurrence of each listed string in turn, so "O'Brien, Jr." becomes
        /// "OBrien Jr".
        /// </summary>
        protected String RemovePunctuation(String source, String[] punctuation)
        {
            StringBuilder sb = new StringBuilder(source);
            foreach (String punct in punctuation)
            {
                sb.Replace(punct, "");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parse(null) leaves every part empty, because a StringBuilder built from null starts
        /// empty and produces no tokens.
        /// </summary>
        public void Parse(String fullname)
        {
            //these characters will be ignored
            String[] punctuation = { ".", ",", "'", "‘", "’", "\"", "_" };
            //these characters will split the name into tokens
            String[] delimiters = { " ", "\t" };

            ResetNameParts();

            //remove punctuation


            String fullnamep = RemovePunctuation(fullname, punctuation);

            //tokenize
            String[] fullnamepTokens = fullnamep.Split(delimiters, StringSplitOptions.None);

            List<String> fullnamepvTokens = RemoveEmptyTokens(fullnamepTokens, delimiters);

            switch (fullnamepvTokens.Count)
            {
                // A lone token is always the first name, even if it is a title: "Smith" gives
                // FirstName "Smith".
                case 1:
                    this.FirstName = fullnamepvTokens[0];
                    break;
                case 0:
                    break;
                // Steps run in a fixed order: leading title, trailing title, leading suffix, first
                // name, trailing suffix, last name, middle. "John Smith PhD" drops PhD, which is
                // in the title list, without storing it, and yields John and Smith. "Mr Smith"
                // yields Prefix "Mr" and FirstName "Smith" with an empty LastName.
                default:
                    //inspect Prefix
                    if (IsPrefix(fullnamepvTokens[0]))
                    {
                        this.Prefix = fullnamepvTokens[0];
                        fullnamepvTokens.RemoveAt(0);
                    }

                    //drop a trailing title
                    if (fullnamepvTokens.Count > 0 && IsPrefix(fullnamepvTokens[fullnamepvTokens.Count - 1]))
                    {
                        fullnamepvTokens.RemoveAt(fullnamepvTokens.Count - 1);
                    }

                    //inspect suffix
                    if (fullnamepvTokens.Count > 0 && this.IsSuffix(fullnamepvTokens[0]))
                    {
                        this.Suffix = fullnamepvTokens[0];
                        fullnamepvTokens.RemoveAt(0);
                    }

                    if (fullnamepvTokens.Count > 0)
                    {
                        this.FirstName = fullnamepvTokens[0];
                        fullnamepvTokens.RemoveAt(0);
                    }

                    // A trailing suffix replaces any leading one already stored, so "Jr John Smith
                    // Sr" ends with Suffix "Sr".
                    if (fullnamepvTokens.Count > 0 && IsSuffix(fullnamepvTokens[fullnamepvTokens.Count - 1]))
                    {
                        this.Suffix = fullnamepvTokens[fullnamepvTokens.Count - 1];
                        fullnamepvTokens.RemoveAt(fullnamepvTokens.Count - 1);
                    }

                    if (fullnamepvTokens.Count > 0)
                    {
                        this.LastName = fullnamepvTokens[fullnamepvTokens.Count - 1];
                        fullnamepvTokens.RemoveAt(fullnamepvTokens.Count - 1);
                    }

                    //handle extras in middle
                    if (fullnamepvTokens.Count > 0)
                    {
                        // Only the first leftover token is used: "John Paul Q Smith" gives middle
                        // initial "P", and "Q" is discarded.
                        this.MiddleInitial = fullnamepvTokens[0].Substring(0, 1);
                    }
                    break;
            }



            return;
        }
        #endregion

    }
}
