/*
 * Picks which main window the WPF app opens from a "mode" argument on the command line.
 * GetToolMode tokenizes the raw command line and prints every key/value pair to the console. It
 * returns at the first "mode" key it finds, and uses W2 when that key is missing or its value is
 * unknown. OnStartup turns the chosen mode into a relative XAML StartupUri, one window per mode.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace BribeVio
{
	partial class App
	{
		/// <summary>
		/// Each member matches one lowercase mode string in GetToolMode, for example "1099econsent"
		/// gives T99ECONSENT.
		/// </summary>
		private enum ToolMode { W2, MISC, DIV, INT, R, PATR, NEC, TIN, K, SSN, T99ECONSENT, T95ECONSENT, W2ECONSENT };
		private ToolMode GetToolMode()
		{
			Utility.CommandLine.Parse(Environment.GetCommandLineArgs());
			CommandLineTokenizer tokenizer = new CommandLineTokenizer();

			Console.WriteLine("Command Line Arguments:");
			tokenizer.Tokenize(Environment.CommandLine);
			foreach (KeyValuePair<string, string> arg in tokenizer.Tokenize(Environment.CommandLine))
			{
				Console.WriteLine(string.Format("   {0} = {1}", arg.Key, arg.Value));
				// The key and the value are both lowercased, and the value is also trimmed, so
				// "MODE= MISC " selects MISC.
				if( arg.Key.ToLower().Equals("mode") )
				{
					string sMode = arg.Value.ToLower();
					sMode = sMode.Trim();
					if( "w2" == sMode )
					{
						return ToolMode.W2;
					}
					else if( "misc" == sMode )
					{
						return ToolMode.MISC;
					}
					else if( "int" == sMode )
					{
						return ToolMode.INT;
					}
					else if( "r" == sMode )
					{
						return ToolMode.R;
					}
					else if( "div" == sMode )
					{
						return ToolMode.DIV;
					}
					else if( "patr" == sMode )
					{
						return ToolMode.PATR;
					}
					else if( "nec" == sMode )
					{
						return ToolMode.NEC;
					}
					else if( "tin" == sMode )
					{
						return ToolMode.TIN;
					}
					else if( "ssn" == sMode )
					{
						return ToolMode.SSN;
					}
					else if( "k" == sMode )
					{
						return ToolMode.K;
					}
					else if( "1099econsent" == sMode )
					{
						return ToolMode.T99ECONSENT;
					}
					else if( "1095econsent" == sMode )
					{
						return ToolMode.T95ECONSENT;
					}
					else if( "w2econsent" == sMode )
					{
						return ToolMode.W2ECONSENT;
					}
					else
					{
						// An unrecognised value ends the search here with W2, so any later "mode"
						// argument is never looked at.
						return ToolMode.W2;
					}
				}
			}

			// The default when no "mode" key is present at all.
			return ToolMode.W2;
		}

		/// <summary>
		/// Each else-if calls GetToolMode again, so the command line is parsed and printed once for
		/// every comparison until one matches; for example, mode=nec runs it six times.
		/// </summary>
		protected override void OnStartup(System.Windows.StartupEventArgs e)
		{
			if( GetToolMode() == ToolMode.MISC )
			{
				this.StartupUri = new System.Uri("MainWindow1099Misc.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.INT )
			{
				this.StartupUri = new System.Uri("MainWindow1099Int.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.R )
			{
				this.StartupUri = new System.Uri("MainWindow1099R.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.DIV )
			{
				this.StartupUri = new System.Uri("MainWindow1099Div.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.PATR )
			{
				this.StartupUri = new System.Uri("MainWindow1099Patr.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.NEC )
			{
				this.StartupUri = new System.Uri("MainWindow1099Nec.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.TIN )
			{
				this.StartupUri = new System.Uri("MainWindowTinVerif.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.SSN )
			{
				this.StartupUri = new System.Uri("MainWindowSsnVerif.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.K )
			{
				this.StartupUri = new System.Uri("MainWindow1099K.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.T99ECONSENT )
			{
				this.StartupUri = new System.Uri("MainWindow1099EConsent.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.T95ECONSENT )
			{
				this.StartupUri = new System.Uri("MainWindow1095EConsent.xaml", System.UriKind.Relative);
			}
			else if( GetToolMode() == ToolMode.W2ECONSENT )
			{
				this.StartupUri = new System.Uri("MainWindowW2EConsent.xaml", System.UriKind.Relative);
			}
			else
			{
				// Reached for W2, and also for any mode value that GetToolMode mapped to its W2
				// fallback.
				this.StartupUri = new System.Uri("MainWindowW2.xaml", System.UriKind.Relative);
			}
		}
	}
}
