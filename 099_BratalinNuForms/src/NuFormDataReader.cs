using System;
using System.Linq;
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Forms;


namespace Bratalin.NuForms
{
    /// <summary>
    /// Parses tab-separated nuform text: a file type line, then name=value variables and named
    /// sections of tab-separated rows.
    /// </summary>
    public class NuFormDataReader : INuFormDataReader
	{
		private enum ReadMode
		{ 
			Idle,
			FileTypeVerified,
			Sections
		}

		public void ParseFileData( string fileText, 
		                           string fileType, 
		                           out Dictionary<string,string> variables, 
		                           out Dictionary<string, List<List<string>>> sectionValues ) 
		{
		    // Splitting on "\n" with empty entries removed drops blank lines for both "\r\n" and
		    // "\n" endings.
		    string[] lines = fileText.Replace("\r\n", "\n\n").Split( "\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries );

			ReadMode mode = ReadMode.Idle;

			variables = new Dictionary<string, string>();
			sectionValues = new Dictionary<string, List<List<string>>>();
			
			string sectionName = "";


			//
			// Parse the lines of the nuform into the respective variables and sections defined within
			//

			foreach( string line in lines )
			{
				// Lines whose trimmed text starts with "//" are comments and never reach the
				// parser.
				if( line.Trim().StartsWith( "//" ) || line.Trim() == "" )
				{
					// Skip over all the comments and empty lines
					continue;

				}

				// Split the line into components by tabs
				string[] columns = line.Split( "\t".ToCharArray() );


				// The first real line must be the file type; nothing else is accepted before it.
				switch( mode )
				{
					case ReadMode.Idle:
					{
						//
						// Validate the form type
						//

						if( columns[ 0 ].ToUpper() != fileType.ToUpper() )
						{
							// A file type mismatch is compared case-insensitively, so "nuform
							// definition" also passes.
							throw new Exception( "Unexpected file type" );

						}

						mode = ReadMode.FileTypeVerified;

						break;

					}

					case ReadMode.FileTypeVerified:
					case ReadMode.Sections:
					{
						//
						// Read out the global variables
						//

						string lineTrimmed = line.Trim();

						// Lines without a tab are either section headers or variables; tabbed
						// lines are rows.
						if( lineTrimmed.IndexOf( "\t" ) == -1 )
						{
							if( lineTrimmed.IndexOf( "=" ) == -1 )
							{
								//
								// What we are seeing here is a new Section
								//

								sectionName = lineTrimmed;

								// A repeated section name throws from Dictionary.Add.
								sectionValues.Add( sectionName, new List<List<string>>() );

								mode = ReadMode.Sections;

							}
							else
							{
								//
								// This is a name/value pair that should be treated as a global variable
								//

                                string[] nameParts = columns[ 0 ].Split( "=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries );

								// Values containing "=" or empty names or values fail here, e.g.
								// "A=B=C" or "A=".
								if( nameParts.Length != 2 )
								{
									throw new Exception( "Unbalanced name values" );
								}

								// A duplicate variable name throws from Dictionary.Add.
								variables.Add( nameParts[ 0 ], nameParts[ 1 ] );

							}

						}
						else if( mode == ReadMode.Sections )
						{
	                        //
	                        // This is a Section line. Add it to our list and we are done
	                        //

	                        sectionValues[ sectionName ].Add( columns.ToList() );

						}

						break;
					}

				}

			}

		}


		#region Allow for file evolution with a fail-safe mechanism to protect older versions from choking on new file format features
		/// <summary>
		/// Missing trailing columns read as "", so older readers accept rows with fewer columns.
		/// </summary>
		protected string GetLineField_String( List<string> columns, int columnIndex )
		{
			// To protect against file format evolution, we will allow columns to be
			// automatically dropped off of the end of the line.
			if( columns.Count <= columnIndex )
			{
				return "";

			}

			return columns[ columnIndex ];

		}

		protected Type GetLineField_Type( List<string> columns, int columnIndex )
		{
			string val = GetLineField_String( columns, columnIndex );

			if( val == "" )
			{
				return null;

			}

			// Only System types resolve, e.g. "Decimal" gives System.Decimal; an unknown name
			// gives null.
			return Type.GetType( "System." + val );
		}

		protected int? GetLineField_NullableInt( List<string> columns, int columnIndex )
		{
			string val = GetLineField_String( columns, columnIndex );

			if( val == "" )
			{
				return null;

			}

			// Non-numeric text throws FormatException.
			return int.Parse( val );
		}

		#endregion

	}

}
