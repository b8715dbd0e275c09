/*
 * Splits an argument array into switches, which begin with '-' or '/', and plain parameters. Parse
 * pulls non-blank, trimmed tokens through NextToken and strips each switch's prefixes. A switch
 * takes its value from an inline '=' part if it has one, else from the next token, else "true".
 */
using System.Collections.Generic;

namespace Utility
{
	public class CommandArgs
	{
		private Dictionary<string, string> mArgPairs = new Dictionary<string, string>();

		private List<string> mParams = new List<string>();

		public Dictionary<string, string> ArgPairs => mArgPairs;

		public List<string> Params => mParams;
	}

	public class CommandLine
	{
		public static CommandArgs Parse(string[] args)
		{
			char[] trimChars = new char[1] { '=' };
			char[] prefixChars = new char[2] { '-', '/' };
			CommandArgs commandArgs = new CommandArgs();
			// It starts at -1 because NextToken increments the index before reading.
			int ii = -1;
			string token = NextToken(args, ref ii);
			while (token != null)
			{
				if (IsArg(token))
				{
					string key = token.TrimStart(prefixChars).TrimEnd(trimChars);
					string value = null;
					if (key.Contains("="))
					{
						string[] parts = key.Split(trimChars, 2);
						if (parts.Length == 2 && parts[1] != string.Empty)
						{
							key = parts[0];
							value = parts[1];
						}
					}
					// For {"-x", "=", "5", "/q", "-n=2"} this gives x=5, with the lone "="
					// skipped. It gives q=true, because the next token is a switch and the index
					// steps back over it. It also gives n=2.
					while (value == null)
					{
						string nextToken = NextToken(args, ref ii);
						if (nextToken == null)
						{
							value = "true";
						}
						else if (IsArg(nextToken))
						{
							ii--;
							value = "true";
						}
						else if (nextToken != "=")
						{
							value = nextToken.TrimStart(trimChars);
						}
					}
					key = key.Trim();
					value = value.Trim();
					// A repeated key makes Dictionary.Add throw.
					commandArgs.ArgPairs.Add(key, value);
				}
				else if (token != string.Empty)
				{
					commandArgs.Params.Add(token);
				}
				token = NextToken(args, ref ii);
			}
			return commandArgs;
		}

		private static bool IsArg(string arg)
		{
			if (!arg.StartsWith("-"))
			{
				return arg.StartsWith("/");
			}
			return true;
		}

		private static string NextToken(string[] args, ref int ii)
		{
			while (++ii < args.Length)
			{
				string token = args[ii].Trim();
				if (token != string.Empty)
				{
					return token;
				}
			}
			return null;
		}
	}
}
