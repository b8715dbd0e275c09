using Sage.Zenvato.ProtocolHandler.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Sage.Zenvato.ProtocolHandler
{
    /// <remarks>
    /// A simple static class to validate and parse protocol arguments.
    /// The intent is to allow some validation before even launching the app,
    /// and leave the rest for the runtime which has popup message capabilities.
    /// </remarks>
    internal static class ArgParser
    {
        /// <summary>
        /// Versions are compared after lowercasing, so entries here must be lowercase.
        /// </summary>
        static ArgParser()
        {
            SupportedVersions = new List<string>
            {
                "v1"
            };
        }

        public const int MinSegments = 3;
        public const int ActionSegment = 1;
        public const int ActionIdSegment = 2;
        private static IEnumerable<string> SupportedVersions;

        #region Public Methods

        public static ProtocolHandlerArg ParseArg(string[] args)
        {
            if (args.Length != 1)
            {
                throw new ArgumentOutOfRangeException("Invalid number of arguments.");
            }

            string firstArg = args[0];
            try
            {
                // Switches match case-insensitively and carry no version, ID or parameters, so
                // AdditionalParameters is null for them.
                if (string.Equals(args[0], "/register", StringComparison.OrdinalIgnoreCase))
                {
                    return new ProtocolHandlerArg(string.Empty, ProtocolHandlerActions.Register, Guid.Empty, null);
                }

                if (string.Equals(args[0], "/unregister", StringComparison.OrdinalIgnoreCase))
                {
                    return new ProtocolHandlerArg(string.Empty, ProtocolHandlerActions.Unregister, Guid.Empty, null);
                }

                // TryCreate also accepts relative URIs. On those, Segments and Authority throw
                // InvalidOperationException, which the catch below reports as a format error.
                if (Uri.TryCreate(firstArg, UriKind.RelativeOrAbsolute, out Uri parsedUri) && parsedUri.Segments.Length >= MinSegments)
                {
                    string version = parsedUri.Authority.ToLower();
                    if (!SupportedVersions.Contains(version)) throw new ArgumentOutOfRangeException("Unsupported version.");

                    // Segments keep their trailing slash, e.g. "OpenCompany/", so it is trimmed
                    // before the case-insensitive enum match.
                    if (!Enum.TryParse(parsedUri.Segments[ActionSegment].TrimEnd('/', '\\'), true, out ProtocolHandlerActions action)) throw new ArgumentOutOfRangeException("Unsupported action.");

                    if (!Guid.TryParse(parsedUri.Segments[ActionIdSegment].TrimEnd('/', '\\'), out Guid actionId)) throw new FormatException("Incorrect action ID format.");

                    // ParseQueryString tolerates the leading '?', and an empty query yields an
                    // empty dictionary.
                    var nvc = HttpUtility.ParseQueryString(parsedUri.Query ?? string.Empty);
                    var additionalParams = nvc.AllKeys.ToDictionary((k) => k, (k) => nvc[k]);

                    return new ProtocolHandlerArg(version, action, actionId, additionalParams);
                }
                else
                {
                    throw new FormatException("Incorrect URI format.");
                }
            }
            catch (InvalidOperationException)
            {
                throw new FormatException("Incorrect URI format.");
            }
        }
        #endregion
    }
}
