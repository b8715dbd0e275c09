using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.Common
{
    /// <summary>Opens web pages for the program's links and reads web answers.</summary>
    public static partial class WebUtility
    {
        /// <summary>
        /// Opens the address in the user's default browser: on Windows through the shell; elsewhere through the
        /// desktop's opener (xdg-open), since Mono's shell does not hand an address on to it.
        /// </summary>
        public static void LaunchURL(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
            else
                System.Diagnostics.Process.Start(url);
        }

        /// <summary>True for an absolute http or https address.</summary>
        public static bool IsValidURL(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>Reads the body of a web answer (a JSON text) and matches the regular expression against it.</summary>
        public static Match ParseJSONResponse(HttpWebResponse response, string regex)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return Regex.Match(reader.ReadToEnd(), regex);
            }
        }
    }
}
