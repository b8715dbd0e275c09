/*
 * Reads a script, expands its include lines, lets a subclass pull configuration rows out of its
 * comment blocks, and then pairs each JsInterop declaration with the function that follows it.
 * ReadJsFileResource loads text through ResourceLoader, and preprocessFile replaces each
 * '//@include a, b, global' line with the named scripts, reading them recursively and caching by
 * descriptor. ProcessJsFile drops blank lines, hands the rest to LoadConfigs, and scans what
 * remains with a two-state loop. Configs and function infos both land in Result, which each call
 * replaces. JsParserWithColumnarConfigSectionBase implements LoadConfigs for a fixed-width table
 * inside a block comment.
 */
using VelriNix.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.ClearScript.V8;

namespace VelriNix
{
    public abstract class JsParserBase<T1>
    {
        /// <summary>
        /// Shared between the declaration scan here and the subclass config handlers that add to
        /// Configs.
        /// </summary>
        protected ResultObject Result { get; set; }

        public ResultObject ProcessJsFile(ResourceOrigin resourceOrigin)
        {
            var text = ReadJsFileResource(resourceOrigin);

            return ProcessJsFile(text);
        }

        public ResultObject ProcessJsFile(string fileAsText)
        {
            log("Processing JS file...");
            // Created before LoadConfigs runs, because subclass handlers add configs to it during
            // that call.
            this.Result = new ResultObject
            {
                Configs = new List<T1>(),
                FunctionInfos = new Dictionary<string, Dictionary<string, string>>()
            };

            // Lines are trimmed and blank ones removed, so every lineIndex in log messages counts
            // only non-blank lines, not raw file lines. Splitting on '\n' alone is enough because
            // Trim also strips a trailing '\r'.
            var lines = fileAsText.Split("\n".ToCharArray()).Select(l => l.Trim()).Where(l => l != string.Empty).ToList();

            // Config sections are consumed first and their lines removed, so comment tables never
            // reach the declaration scan.
            lines = LoadConfigs(lines);

            // A declaration stays pending across any number of lines until a function definition
            // line appears; the lines in between are skipped.
            Dictionary<string, string> currentJsInteropDecl = null;
            bool expectingFunction = false;
            log("Scanning script for JsInterop methods...");
            var logger = new Action<string, int>((string text, int lineIndex) => LineMessage("JsParserBase", text, lineIndex));
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];

                if (!expectingFunction)
                {
                    // New declarations are looked for only while none is pending, so a second
                    // declaration before the function is skipped and the first one applies.
                    currentJsInteropDecl = extractJsInteropDecls(line);
                    if (currentJsInteropDecl != null)
                    {
                        var currentJsInteropDeclArray = currentJsInteropDecl.Select(d => $"{d.Key}={d.Value}").ToList();
                        logger($"Found JsInterop declaration ({CommatizeObjectArray.Run(currentJsInteropDeclArray)})...", i);
                        logger("Waiting for function declaration...", i);
                        expectingFunction = true;
                    }
                }
                else
                {
                    var functionName = extractFunctionName(line);
                    if (functionName == "")
                    {
                        logger("Skipping...", i);
                        continue;
                    }
                    else
                    {
                        logger($"Function {functionName} found...", i);
                        expectingFunction = false;
                        logger("Storing function info...", i);
                        // Dictionary.Add throws ArgumentException if two declared functions share
                        // a name. A declaration with no later function line is dropped without a
                        // message.
                        Result.FunctionInfos.Add(functionName, currentJsInteropDecl);
                        logger("Function info added to function infos collection.", i);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Prints the index one-based and zero-padded to four digits, so index 6 gives '0007 text'.
        /// </summary>
        protected void LineMessage(string className, string text, int lineIndex)
        {
            Logger.LogWithClassName(className, $"{lineIndex+1:0000} {text}");
        }

        private Dictionary<string, string> extractJsInteropDecls(string line)
        {
            // The prefix is 19 characters, so Substring(19) keeps what follows '[JsInteropMethod';
            // ']' and spaces are then trimmed from both ends.
            if (!line.StartsWith("// [JsInteropMethod")) { return null; }
            line = line.Substring(19).Trim(new char[] { ']', ' ' });

            var dict = new Dictionary<string, string>();

            // A four-state scanner: outside a pair, inside a key, between '=' and the opening
            // quote, and inside the quoted value.
            var inVariable = false;
            var inMidway = false;
            var inValue = false;
            string thisVariable = "";
            string thisValue = "";

            var chars = line;

            foreach (var thisChar in chars)
            {
                if (inVariable)
                {
                    if (thisChar == '=')
                    {
                        inVariable = false;
                        inMidway = true;
                    }
                    else if (thisChar != ' ')
                    {
                        // Spaces inside a key are dropped. Values keep everything between the
                        // quotes, spaces included, but cannot themselves contain a quote.
                        thisVariable += thisChar.ToString();
                    }
                }
                else if (inMidway)
                {
                    if (thisChar == '"')
                    {
                        inMidway = false;
                        inValue = true;
                    }
                }
                else if (inValue)
                {
                    if (thisChar == '"')
                    {
                        inValue = false;
                        // A pair is stored only once its closing quote is seen. A repeated key
                        // keeps the last value, and an unclosed value is discarded.
                        dict[thisVariable] = thisValue;
                    }
                    else
                    {
                        thisValue += thisChar.ToString();
                    }
                }
                else
                {
                    // Any non-whitespace character outside a pair starts a new key and resets the
                    // value.
                    if (!char.IsWhiteSpace(thisChar))
                    {
                        inVariable = true;
                        thisVariable = "";
                        thisVariable += thisChar.ToString();
                        thisValue = "";
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Only the '=function' and '= function' spellings are recognised; a line of the form
        /// 'function name(' returns "" and is skipped by the caller.
        /// </summary>
        private static string extractFunctionName(string line)
        {
            if (line.StartsWith("var "))
            {
                line = line.Substring(3).Trim();
            }

            // Example: 'var load = function(x) {' becomes 'load = function(x) {'. Then '=
            // function' is found at 5, and 'load' is returned.
            var equalsFunctionPosition = line.IndexOf("=function");
            if (equalsFunctionPosition == -1)
            {
                equalsFunctionPosition = line.IndexOf("= function");
            }

            if (equalsFunctionPosition == -1)
            {
                return "";
            }
            else
            {
                return line.Substring(0, equalsFunctionPosition).Trim();
            }

        }

        private void log(string text, params object[] args)
        {
            Logger.LogWithClassName("JsParserBase", text, args);
        }

        public static string ReadJsFileResource(ResourceOrigin resourceOrigin)
        {
            var jsFile =  ResourceLoader.ReadToString(resourceOrigin);
            // ReadToString turns read errors into an empty string, but ResourceManager.GetString
            // returns null for a missing embedded resource, and that is the case caught here.
            if (jsFile == null)
            {
                throw new System.NullReferenceException($"The resource {resourceOrigin} could not be found. Please verify the file is added to the project as a resource and try again.");
            }

            // Includes are expanded before any parsing, so declarations and config tables in
            // included scripts are scanned as if written inline.
            jsFile = preprocessFile(resourceOrigin.ResourceDescriptor, resourceOrigin.ResourceOriginType, jsFile);

            return jsFile;
        }


        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each
        /// JsParserBase&lt;T1&gt; instantiation has its own cache. Entries live for the whole
        /// process and are keyed by descriptor alone.
        /// </summary>
        private static Dictionary<string, string> preprocessedFileCache = new Dictionary<string, string>();
        private static string preprocessFile(string resourceName, ResourceOrigin.ResourceOriginTypes resourceOriginType, string text)
        {
            // On a hit the cached expansion is returned, and the text just read is ignored.
            if (preprocessedFileCache.ContainsKey(resourceName))
            {
                return preprocessedFileCache[resourceName];
            }

            var lines = text.Split("\n".ToCharArray()).ToList();
            var sb = new StringBuilder();
            foreach (var line in lines)
            {
                if (!line.Trim().StartsWith("//"))
                {
                    sb.AppendLine(line);
                    continue;
                }

                // The text must start '//@include ', with no space after the slashes; '//
                // @include' is copied unchanged.
                var truncatedLine = line.Trim().Substring(2);
                if (!truncatedLine.StartsWith("@include "))
                {
                    sb.AppendLine(line);
                    continue;
                }

                // Substring(8) drops '@include', and the rest is split on commas. A lone entry
                // with no comma leaves the line copied unchanged.
                var includedFiles = truncatedLine.Substring(8).Trim().Split(",".ToCharArray());
                if (includedFiles.Length < 2)
                {
                    sb.AppendLine(line);
                    continue;
                }

                var appending = "";
                // Only the last entry is compared with 'global', after trimming.
                var isGlobal = includedFiles[includedFiles.Length - 1].Trim() == "global";

                for (var i = 0; i < includedFiles.Length; i++)
                {
                    ResourceOrigin includedResourceOrigin = null;

                    var includedFile = includedFiles[i].Trim().ToLower();

                    if (includedFile == "global") { continue; }

                    if (resourceOriginType != ResourceOrigin.ResourceOriginTypes.File)
                    {
                        // For non-File origins names become resource keys. For example,
                        // 'My-Lib.js' is lowercased to 'my-lib.js' and then turned into 'my_lib'.
                        includedFile = includedFile.Replace(".js", "").Replace("-", "_");
                    }

                    // The included origin carries no form type or year, so its descriptor gets no
                    // prefix.
                    if (isGlobal) { includedResourceOrigin = new ResourceOrigin(resourceOriginType, includedFile); }
                    else
                    {
                        throw new NotImplementedException();
                    }

                    // Reading through ReadJsFileResource expands includes inside included scripts
                    // too, and each one is cached under its own descriptor. The include line is
                    // not kept; the contents take its place, followed by a blank line.
                    appending += ReadJsFileResource(includedResourceOrigin) + Environment.NewLine;
                }

                sb.Append(appending);
                sb.AppendLine();
            }

            preprocessedFileCache[resourceName] = sb.ToString();

            return sb.ToString();
        }

        /// <summary>
        /// Receives the trimmed non-blank lines and returns those left for the declaration scan.
        /// </summary>
        protected abstract List<string> LoadConfigs(List<string> lines);

        public class ResultObject
        {
            public List<T1> Configs { get; set; }
            public Dictionary<string, Dictionary<string, string>> FunctionInfos { get; set; }
        }
    }

    /// <summary>
    /// Reads configuration rows from a block comment laid out as a fixed-width table, whose column
    /// widths come from a row of dashes.
    /// </summary>
    public abstract class JsParserWithColumnarConfigSectionBase<T1> : JsParserBase<T1>
    {
        protected abstract void HandleColumnarConfigData(List<string> fields, int lineIndex);

        /// <summary>
        /// Sealed, so subclasses only supply HandleColumnarConfigData. Lines inside block comments
        /// are never returned, and heading lines before the dash row are ignored.
        /// </summary>
        protected override sealed List<string> LoadConfigs(List<string> lines)
        {
            List<string> newLines = new List<string>();
            var inBlockComment = false;
            var inDashColumnSection = false;
            // Filled once from the dash row and reused for every later data row.
            var columns = new List<Tuple<int, int>>();
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                if (inBlockComment)
                {
                    if (inDashColumnSection)
                    {
                        if (line == "*/")
                        {
                            inBlockComment = false;
                        }
                        else
                        {
                            //10         11        12         13
                            //012345678901234567890123456789012345678901234567...
                            //--------- ---------- ---------- ----------...

                            var fields = new List<string>();
                            foreach (var column in columns)
                            {
                                // When a row ends before a column starts, reading stops there, so
                                // short rows yield fewer fields.
                                if (column.Item1 >= line.Length) { break; }
                                var length = column.Item2;
                                var lineMinusColumnStart = line.Length - column.Item1; 
                                // Widths are clipped to the row's end. The last column always runs
                                // to the end of the row, whatever its dash width.
                                if (length >= lineMinusColumnStart) { 
                                    length = lineMinusColumnStart;
                                } else if (column == columns.Last())
                                {
                                    length = lineMinusColumnStart;
                                }
                                fields.Add(line.Substring(column.Item1, length).Trim());
                            }

                            if (fields.Count != 0)
                            {
                                HandleColumnarConfigData(fields, i);
                            }
                        }
                    }
                    else
                    {
                        if (line == "*/")
                        {
                            inBlockComment = false;
                        }
                        else if (line.StartsWith("---") && !inDashColumnSection)
                        {
                            // Example: '--- ----- --' has ' --' at 3 and 9, which gives columns
                            // (0,3), (4,5) and (10,2). The separating spaces belong to no column.
                            inDashColumnSection = true;
                            LineMessage("JsParserWithColumnarConfigSectionBase", "Found heading dashes", i);
                            // Determine the columns
                            //10         11        12         13
                            //012345678901234567890123456789012345678901234567...
                            //--------- ---------- ---------- ....

                            var pos = 0;
                            do
                            {
                                var index = line.IndexOf(" --", pos);
                                if (index == -1) { index = line.Length; }
                                columns.Add(new Tuple<int, int>(pos, index - pos));
                                pos = index + 1;
                            } while (pos < line.Length);

                            var columnDesc = columns.Select(c => $"{c.Item1 + 1}-{c.Item1 + c.Item2 + 1}").ToList();
                            LineMessage("JsParserWithColumnarConfigSectionBase", $"Determined columns to be {CommatizeObjectArray.Run(columnDesc)}.", i);
                        }
                    }
                }
                else
                {
                    if (line == "/*")
                    {
                        if (!inDashColumnSection)
                        {
                            inBlockComment = true;
                        }
                    }
                    else
                    {
                        newLines.Add(line);
                    }
                }
            }

            return newLines;
        }
    }
}
