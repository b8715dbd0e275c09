namespace Sage.Zenvato.Common
{
	using System;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
	/// Parses a "standard" name string of form primary prefix "first middle-initial last suffix" as is in common use throughout the United States.
	/// </summary>
	public class StandardNameParser
	{
		#region Member Fields
		private string m_prefix;
		private string m_first;
		private string m_middle;
		private string m_last;
		private string m_suffix;
		#endregion Member Fields

		#region ctors

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardNameParser" /> class.
		/// </summary>
		public StandardNameParser()
		{
			ResetNameParts();
		}

		#endregion ctors

		#region Properties

		/// <summary>
		/// The name parser supports a single optional prefix in the "standard" name
		/// </summary>
		public string Prefix
		{
			get
			{
				return this.m_prefix;
			}
			private set
			{
				this.m_prefix = value;
			}
		}
		/// <summary>
		/// The name parser supports only a single first name for "standard" names
		/// </summary>
		public string FirstName { 
			get
			{
				return this.m_first;
			}
			private set
			{
				this.m_first = value;
			}
		}

		/// <summary>
		/// The "standard" name has only an optional single letter middle initial. Middle names are treated as syntax errors.
		/// </summary>
		public string MiddleInitial
		{
			get
			{
				return this.m_middle;
			}
			private set
			{
				// If the string is blank, return blank, otherwise return the first character only.
				if (string.IsNullOrEmpty(value))
					this.m_middle = value;
				else
					this.m_middle = value.Substring(0, 1);
			}
		}
		/// <summary>
		/// The exact name length is always determined by the last name in the "standard" name.
		/// </summary>
		public string LastName {
			get
			{
				return this.m_last;
			}
			private set
			{
				this.m_last = value;
			}
		}

		/// <summary>
		/// The name parser supports a single optional suffix in the "standard" name
		/// </summary>
		public string Suffix {
			get
			{
				return this.m_suffix;
			}
			private set
			{
				this.m_suffix = value;
			}
		}

		/// <summary>
		/// Valid prefixes (without punctuation)
		/// </summary>
		/// <value>The valid prefixes.</value>
		protected virtual string[] ValidPrefixes
		{
			// A new array is returned on each call. Matching ignores case and one trailing period.
			get { return new string[] { "CAPT", "DR", "LT", "MISS", "MR", "MRS", "MS", "PHD", "PROF", "REV" }; }
		}

		/// <summary>
		/// Valid suffixes (without punctuation)
		/// </summary>
		/// <value>The valid suffixes.</value>
		protected virtual string[] ValidSuffixes
		{
			get { return new string[] { "JR", "SR", "I", "II", "III", "IV", "V" }; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Sets all the name pieces to empty strings;
		/// </summary>
		private void ResetNameParts()
		{
			Prefix = string.Empty;
			FirstName = string.Empty;
			MiddleInitial = string.Empty;
			LastName = string.Empty;
			Suffix = string.Empty;
		}

		/// <summary>
		/// Determines whether the specified token is a prefix.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>
		///   <c>true</c> if the specified token is a prefix; otherwise, <c>false</c>.
		/// </returns>
		private bool IsPrefix(string token)
		{
			var validPrefixes = this.ValidPrefixes;

			// Remove any punctuation at the end of the prefix
			var checkToken = token.EndsWith(".") ? token.Substring(0, token.Length - 1) : token;

			// Check list of valid prefixes
			foreach (var prefix in validPrefixes)
				if (string.Compare(prefix, checkToken, true) == 0)
					return true;

			// If we didn't find one, return false
			return false;
		}

		/// <summary>
		/// Determines whether the specified token is a suffix.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>
		///   <c>true</c> if the specified token is a suffix; otherwise, <c>false</c>.
		/// </returns>
		private bool IsSuffix(string token)
		{
			var validSuffixes = this.ValidSuffixes;
			// Remove any punctuation at the end of the suffix
			var checkToken = token.EndsWith(".") ? token.Substring(0, token.Length - 1) : token;

			// Check list of valid suffixes
			foreach (var suffix in validSuffixes)
				if (string.Compare(suffix, checkToken, true) == 0)
					return true;

			// If we didn't find one, return false
			return false;
		}

		/// <summary>
		/// Removes empty tokens.
		/// </summary>
		/// <param name="tokens">The tokens.</param>
		/// <param name="delimiters">The delimiters.</param>
		/// <returns>Returns a list of strings with the empty tokens and <paramref name="delimiters" /> removed.</returns>
		protected List<string> RemoveEmptyTokens(string[] tokens, string[] delimiters)
		{
			// Despite its name, this list collects the tokens that are kept.
			var empty = new List<string>();
			var delimiter = new List<string>();

			delimiter.AddRange(delimiters);

			foreach (var token in tokens)
				if (!string.IsNullOrEmpty(token) && !delimiter.Contains(token))
					empty.Add(token);

			return empty;
		}

		/// <summary>
		/// Removes the punctuation from a given string based upon a list of punctuation
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="punctuation">The punctuation.</param>
		/// <returns>Returns the brand new string with punctuation (from the list) removed.</returns>
		protected string RemovePunctuation(string source, string[] punctuation)
		{
			var sb = new StringBuilder(source);

			foreach (var punct in punctuation)
				sb.Replace(punct, string.Empty);

			return sb.ToString();
		}

		/// <summary>
		/// Parses the specified full name.
		/// </summary>
		/// <param name="fullname">The full name.</param>
		/// <returns><c>true</c> if <paramref name="fullname" /> contains no identified errors; otherwise <c>false</c>.</returns>
		public bool Parse(string fullname)
		{
			// Initialize status
			var HasNoErrors = true;

			// Set up punctotation and delimiters for potential future expansion.
			var punctuation = new string[] { ".", ",", "'", "’", "‘", "\"", "_" };
			// Tokens are split on these delimiters only after the punctuation above has been
			// deleted. So "Smith,John" becomes the single token "SmithJohn".
			var delimiters = new string[] { " ", "\t" };

			// To start, all name part strings are empty regardless of input or outcome.
			ResetNameParts();

			// Remove punctuation and break into individual tokens (words separated by spaces, commas, periods, etc.)
			var nameParts = this.RemovePunctuation(fullname, punctuation).Split(delimiters, StringSplitOptions.None);

			// Clean up empty tokens and punctuation delimiters that might have got another.
			var cleanNameParts = this.RemoveEmptyTokens(nameParts, delimiters);
			// Null or blank input leaves every part empty and returns true, because StringBuilder
			// treats a null string as empty.
			var remainingParts = cleanNameParts.Count;

			// If the original string was blank, or at least will be after removing stuff like empty spaces and punctuation...
			if (remainingParts != 0)
			{
				// If there is only one part left, it's a name all by its lonesome (Hello, Madonna!)
				if (remainingParts == 1)
					FirstName = cleanNameParts[0];

				// Time to seriously parse a real name...
				else
				{
					// ... but first check for a prefix; stash it if it's there...
					if (this.IsPrefix(cleanNameParts[0]))
					{
						// Steps run in a fixed order: leading prefix, trailing prefix, leading
						// suffix, first name, trailing suffix, last name, then middle. Each step
						// consumes its token. "Dr. John Q. Public Jr." gives Dr / John / Q /
						// Public / Jr and returns true.
						Prefix = cleanNameParts[0];
						cleanNameParts.RemoveAt(0);
					}

					// ... then drop a prefix that turns up at the end...
					if (cleanNameParts.Count > 0 && this.IsPrefix(cleanNameParts[cleanNameParts.Count - 1]))
						cleanNameParts.RemoveAt(cleanNameParts.Count - 1);

					// Are we left with a Roman numeral or some other suffix at the start?! Yes, we stash it, buckaroo.
					if (cleanNameParts.Count > 0 && this.IsSuffix(cleanNameParts[0]))
					{
						// A suffix found before the first name is kept. "V Smith" gives Suffix "V"
						// and FirstName "Smith".
						Suffix = cleanNameParts[0];
						cleanNameParts.RemoveAt(0);
					}

					// Yippee -- we can safely stash the first name! Then again, it's a bit of an illusion...
					if (cleanNameParts.Count > 0)
					{
						FirstName = cleanNameParts[0];
						cleanNameParts.RemoveAt(0);
					}

					// Some fancy pants put their suffix at the back end of things? They can take their semi-literate a$$ back here.
					if (cleanNameParts.Count > 0 && this.IsSuffix(cleanNameParts[cleanNameParts.Count - 1]))
					{
						// A trailing suffix overwrites one already taken from the front.
						Suffix = cleanNameParts[cleanNameParts.Count - 1];
						cleanNameParts.RemoveAt(cleanNameParts.Count - 1);
					}

					// Yes, a last name is required.
					if (cleanNameParts.Count > 0)
					{
						// When only a prefix and one name are present, as in "Mr John", LastName
						// stays empty and the parse still succeeds.
						LastName = cleanNameParts[cleanNameParts.Count - 1];
						cleanNameParts.RemoveAt(cleanNameParts.Count - 1);
					}


					// Staaaaand baaaack! Stand baaaack! Nunca, Nunca, Nuuuuuuuuuuuuunca!
					if (cleanNameParts.Count > 0)
					{
						// Anything left between first and last name becomes the middle initial.
						// "Mary Ann Lee" gives initial "A" and returns false.
						MiddleInitial = cleanNameParts[0].Substring(0, 1);

						// A single letter middle name is okay -- there are major syntax errors and extra tokens otherwise...time to play "Guess the intention noobie broniverse!"
						if (cleanNameParts[0].Length > 1 || cleanNameParts.Count > 1)
							HasNoErrors = false;
					}
				}
			}
			// False is returned only when the middle part is longer than one letter or has more
			// than one token.
			return HasNoErrors;
		}
		#endregion Methods
	}
}
