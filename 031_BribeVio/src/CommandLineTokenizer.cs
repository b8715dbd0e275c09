/*
 * Turns a command line into key/value pairs, taken only from arguments that follow two dashes.
 * Pass1 runs a character state machine that cuts out each argument's raw text. Pass2 splits each
 * piece at its first '=' and drops any piece without one. The indexer then reads the pairs kept in
 * _tokens.
 */
using System.Collections.Generic;

public class CommandLineTokenizer
{
	private enum State
	{
		None,
		FirstDash,
		SecondDash,
		StartArg,
		StartArgDoubleQuotes,
		EndArgDoubleQuotes,
		StartArgSingleQuotes,
		EndArgSingleQuotes,
		Parse
	}

	private List<KeyValuePair<string, string>> _tokens;

	/// <summary>
	/// A linear scan, so when a key repeats the first pair wins; a missing key gives an empty
	/// string rather than null.
	/// </summary>
	public string this[string key]
	{
		get
		{
			for (int i = 0; i < _tokens.Count; i++)
			{
				if (_tokens[i].Key == key)
				{
					return _tokens[i].Value;
				}
			}
			return "";
		}
	}

	public CommandLineTokenizer()
	{
		string commandLine = global::System.Environment.CommandLine;
		_tokens = Tokenize(commandLine);
	}

	/// <summary>
	/// The chained parameterless constructor runs first and tokenizes the process command line.
	/// That result is then replaced by one built from args joined with single spaces, so the
	/// boundaries between the original elements are not kept.
	/// </summary>
	public CommandLineTokenizer(string[] args)
		: this()
	{
		string input = string.Join(" ", args);
		_tokens = Tokenize(input);
	}

	public List<KeyValuePair<string, string>> Tokenize(string input)
	{
		return Pass2(Pass1(input));
	}

	private List<string> Pass1(string input)
	{
		State state = State.None;
		int argStart = 0;
		int argEnd = 0;
		List<string> tokens = new List<string>();
		for (int i = 0; i < input.Length; i++)
		{
			char ch = input[i];
			if (input[i] == '-')
			{
				switch (state)
				{
				case State.None:
					state = State.FirstDash;
					break;
				case State.FirstDash:
					state = State.SecondDash;
					break;
				case State.SecondDash:
					state = State.None;
					argStart = 0;
					break;
				}
			}
			else if (state == State.SecondDash)
			{
				// The character right after the dashes opens the argument without a quote check;
				// for input "--a=1" the token is "a=1", which gives key a and value 1.
				argStart = i;
				state = State.StartArg;
			}
			else if (ch == '"')
			{
				if (state == State.StartArg)
				{
					// Inside quotes a space does not end the argument, and the quote characters
					// stay in the token.
					state = State.StartArgDoubleQuotes;
				}
				else if (state == State.StartArgDoubleQuotes)
				{
					state = State.EndArgDoubleQuotes;
					if (i == input.Length - 1)
					{
						state = State.Parse;
						argEnd = input.Length;
					}
				}
			}
			else if (ch == '\'')
			{
				if (state == State.StartArg)
				{
					state = State.StartArgSingleQuotes;
				}
				else if (state == State.StartArgSingleQuotes)
				{
					state = State.EndArgSingleQuotes;
					if (i == input.Length - 1)
					{
						state = State.Parse;
						argEnd = input.Length;
					}
				}
			}
			else
			{
				if (state == State.EndArgSingleQuotes || state == State.EndArgDoubleQuotes)
				{
					if (ch == ' ' || i == input.Length - 1)
					{
						argEnd = i + 1;
						state = State.Parse;
					}
				}
				else if (state == State.StartArg && (ch == ' ' || i == input.Length - 1))
				{
					argEnd = i + 1;
					state = State.Parse;
				}
			}
			if (state == State.Parse)
			{
				state = State.None;
				tokens.Add(input.Substring(argStart, argEnd - argStart));
			}
		}
		return tokens;
	}

	private List<KeyValuePair<string, string>> Pass2(List<string> list)
	{
		List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
		foreach (string item in list)
		{
			int equalsIndex = item.IndexOf("=");
			if (equalsIndex > -1 && item.Length >= 3)
			{
				string key = item.Substring(0, equalsIndex);
				string value = item.Substring(equalsIndex + 1);
				KeyValuePair<string, string> pair = new KeyValuePair<string, string>(key, value);
				pairs.Add(pair);
			}
		}
		return pairs;
	}
}
