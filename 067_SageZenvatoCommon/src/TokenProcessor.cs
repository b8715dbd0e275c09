using System;
using System.Text;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Replaces {name} tokens in text with values from an ITokenDictionary, adjusting case and
	/// optionally adding an article.
	/// </summary>
	public class TokenProcessor
	{
		#region Private Data Members

		private static readonly string s_Vowels = "AEIOU";
		private static readonly string s_VowelArticle = "an ";
		private static readonly string s_Article = "a ";
		private const char s_PrecededFlag = '^';
		private const char s_AdditionSpaceFlag = '@';
        private ITokenDictionary m_tokenDictionary;

		#endregion // Private Data Members

		#region Public Properties

        public ITokenDictionary TokenDictionary
        {
            set { m_tokenDictionary = value; }
            get { return m_tokenDictionary; }
        }

		#endregion // Public Properties

		#region Public Methods

		/// <summary>
		/// This function Replaces the token values in the string with the token value
		/// supplied from the token dictionary
		/// </summary>
		/// <param name="sValue">The string to replace token values in</param>
		/// <returns>string with token values replaced</returns>
		public string ReplaceTokens(string sValue)
		{
			// Without a dictionary the input is returned unchanged.
			if( m_tokenDictionary == null )
				return sValue;

			// Store the new string to return in this stringBuilder
			StringBuilder sbNewString = new StringBuilder();

			// Current location of a Token
			int iCurrLocOfToken = 0;

			// Track the end of a found token and the beginning
			// of the next one.
			int iEndOfLastToken = 0;

			// Loop through all tokens found in the string
			while( iCurrLocOfToken > -1 && iCurrLocOfToken < sValue.Length )
			{
				iCurrLocOfToken = sValue.IndexOf('{', iCurrLocOfToken);
				if (iCurrLocOfToken > -1)
				{
					if (iCurrLocOfToken > iEndOfLastToken)
						sbNewString.Append(sValue.Substring(iEndOfLastToken, iCurrLocOfToken - iEndOfLastToken));
				    
					iEndOfLastToken = sValue.IndexOf('}', iCurrLocOfToken);
					// IndexOf starts at the '{', so the result is either -1 or past it.
					if (iEndOfLastToken > iCurrLocOfToken)
					{
                        string originalToken;
                        int tokenLength = iEndOfLastToken - iCurrLocOfToken - 1;
                        originalToken = sValue.Substring(iCurrLocOfToken + 1, tokenLength);

						//get the token - removing any special processing tokens
                        string token = originalToken;
                        bool bHasPrecedingSpace = false;
                        bool bIsPreceded = false;
                        // A flag is removed only from tokens longer than one character, so "{^}"
                        // looks up "^" itself. '^' adds an upper-case article and '@' a lower-case
                        // one.
                        if (token.Length > 1)
						{
                            bIsPreceded = token[0] == s_PrecededFlag;
                            bHasPrecedingSpace = token[0] == s_AdditionSpaceFlag;
                            if (bIsPreceded || bHasPrecedingSpace)
                            {
                                token = token.Substring(1, token.Length - 1);
                            }
						}

						// Lookup uses the lower-cased name, so dictionary keys must be lower-case.
						string sToken = token.ToLower();
						if (m_tokenDictionary.ContainsKey(sToken))
						{
							bool bIsFlippedUp = false;
							bool bIsFrontUp = false;
							string token_value = m_tokenDictionary.Find(sToken);
                            if (token.Length > 1)
							{
								// Output case follows the token's first and last letters.
								// "{CUSTOMER}" gives all upper case, "{Customer}" capitalises only
								// the first letter, and anything else is all lower.
								// Single-character tokens and tokens not bounded by letters keep
								// the dictionary's case.
								if( char.IsLetter(token[0]) && char.IsLetter(token[token.Length - 1]))
								{
									bIsFlippedUp = char.IsUpper(token[token.Length-1]);
									bIsFrontUp = char.IsUpper(token[0]);
									if( bIsFlippedUp && bIsFrontUp )
									{
										token_value = token_value.ToUpper();
									}
									else if(bIsFrontUp && !bIsFlippedUp && token_value.Length > 0 )
									{
										token_value = string.Format("{0}{1}", char.ToUpper(token_value[0]).ToString(), 
											token_value.Substring(1, token_value.Length-1).ToLower());
									} 
									else
									{
										token_value = token_value.ToLower();
									}
								}
							}

                            if (bHasPrecedingSpace || bIsPreceded)
							{
                                if (token_value.Length > 0)
                                {
                                    if (char.IsLetter(token_value[0]))
                                    {

                                        char chFirst = char.ToUpper(token_value[0]);
                                        // The article follows the value's first letter after the
                                        // case change; "{@Order}" gives "an Order". Values not
                                        // starting with a letter get no article.
                                        if (s_Vowels.Contains(chFirst.ToString()))
                                        {
                                            sbNewString.Append(bHasPrecedingSpace ? s_VowelArticle.ToLower() : s_VowelArticle.ToUpper());
                                        }
                                        else
                                        {
                                            sbNewString.Append(bHasPrecedingSpace ? s_Article.ToLower() : s_Article.ToUpper());
                                        }
                                    }
								}
							}
							sbNewString.Append(token_value);
						}
						else
						{
							// Write the text portion of the token to the result
							sbNewString.Append("{");
							// Unknown tokens are written back unchanged, flag included.
							sbNewString.Append(originalToken);
							sbNewString.Append("}");
						}
					}
					else	// Token not terminated, write the text portion of the token to the result
					{
						// An unmatched '{' copies the rest of the text verbatim and ends the loop.
						sbNewString.Append(sValue.Substring(iCurrLocOfToken));
						iEndOfLastToken = sValue.Length;
					}

					// Move ahead index ahead one so another token is not found because the '{' still exists
					iEndOfLastToken = iEndOfLastToken + 1;

					// Sync the current token location to the end of the last token in the string
					iCurrLocOfToken = iEndOfLastToken;
				}
                else
                {
                    // No more tokens found, write the remainder of the string
                    sbNewString.Append( sValue.Substring(iEndOfLastToken));
                }
			}
			return sbNewString.ToString();
		}

		#endregion // Public Methods
	}
}
