/*
 * Small extension helpers used across the library: case-insensitive invariant string tests, empty
 * checks, tolerant reads from the current user's registry and from a NameValueCollection, opening
 * a URL through Process.Start, sorting AppMirror URIs by scheme and host, and formatting
 * timestamps for logs. The registry and collection readers catch or avoid failures and fall back
 * to null, "", 0 or false. That lets a call chain such as FromCurrentUser().TryGetValue(...) run
 * with no checks: a missing key becomes null, and the value read then becomes "".
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Win32;

namespace Sage.Core.Pendo
{
    public static class Extensions
    {
        /// <summary>
        /// A null subject gives false instead of throwing; the comparison ignores case under the
        /// invariant culture.
        /// </summary>
        public static bool StartsWithInvariant(this string subject, string value)
        {
            return subject?.StartsWith(value, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public static bool EqualsInvariant(this string subject, string value)
        {
            return subject?.Equals(value, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public static bool Something(this string subject)
        {
            return !string.IsNullOrEmpty(subject);
        }

        public static bool Nothing(this string subject)
        {
            return string.IsNullOrEmpty(subject);
        }

        /// <summary>
        /// Opens the subkey writable under HKEY_CURRENT_USER; returns null both when the subkey is
        /// absent and when opening throws, for example for lack of access.
        /// </summary>
        internal static RegistryKey FromCurrentUser(this string subject)
        {
            RegistryKey value = null;

            try
            {
                value = Registry.CurrentUser.OpenSubKey(subject, true);
            }
            catch (Exception)
            {
            }

            return value;
        }

        /// <summary>
        /// Returns true once Process.Start succeeds, even if it returns no Process object. An
        /// exception anywhere, including from the two waits, is caught and gives false. With
        /// waitForExit the caller blocks until the started process ends.
        /// </summary>
        public static bool BrowseToURL(this string subject, bool waitForExit = true)
        {
            try
            {
                if (subject.Something())
                {
                    var p = Process.Start(subject);

                    if (p != null && waitForExit)
                    {
                        p.WaitForInputIdle();
                        p.WaitForExit();
                    }

                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// True only when the value exists and its text is non-empty; a null key makes the whole
        /// null-conditional expression null, and null &gt; 0 is false.
        /// </summary>
        internal static bool Something(this RegistryKey subject, string value)
        {
            var result = false;

            try
            {
                result = subject?.GetValue(value, "").ToString().Length > 0;
            }
            catch (Exception)
            {
            }

            return result;
        }

        internal static string TryGetValue(this RegistryKey subject, string value)
        {
            var result = "";

            try
            {
                // The default "" covers a missing value; the trailing ?? covers a null key, so the
                // result is never null.
                result = subject?.GetValue(value, "").ToString() ?? "";
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// GetValues returns null for an absent name; only the first value is used, and a null or
        /// empty first value becomes "".
        /// </summary>
        internal static string TryGetValue(this NameValueCollection subject, string name)
        {
            if (subject != null)
                if (subject.GetValues(name) is string[] value)
                    return value[0].Something() ? value[0] : "";

            return "";
        }

        /// <summary>
        /// A missing or unparsable value leaves the out variable at 0: "12" gives 12, "abc" gives
        /// 0.
        /// </summary>
        internal static int TryGetIntValue(this NameValueCollection subject, string name)
        {
            int.TryParse(subject.TryGetValue(name), out var value);

            return value;
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any case; anything else, or a missing value,
        /// gives false.
        /// </summary>
        internal static bool TryGetBoolValue(this NameValueCollection subject, string name)
        {
            bool.TryParse(subject.TryGetValue(name), out var value);

            return value;
        }

        /// <summary>
        /// Lazy: keys are tested only as the result is enumerated, and a null key is skipped
        /// because StartsWithInvariant returns false for null.
        /// </summary>
        internal static IEnumerable<string> FindKeyStartsWith(this NameValueCollection subject, string name)
        {
            foreach (var key in subject.AllKeys)
            {
                if (key.StartsWithInvariant(name))
                {
                    yield return key;
                }
            }
        }

        public static bool IsFromAppMirror(this Uri subject)
        {
            return subject?.Scheme.EqualsInvariant(Sage.Core.Pendo.Properties.Resources.APP_MIRROR_SCHEME) ?? false;
        }

        public static bool IsAppMirrorActionNotification(this Uri subject)
        {
            return subject.IsFromAppMirror() && subject.Host.EqualsInvariant(Sage.Core.Pendo.Properties.Resources.APP_MIRROR_ACTION);
        }

        /// <summary>
        /// Any scheme not beginning with "http" (so https too) or "mailto" counts as custom.
        /// </summary>
        public static bool IsAppMirrorCustom(this Uri subject)
        {
            return !subject.Scheme.StartsWithInvariant("http") && !subject.Scheme.StartsWithInvariant("mailto");
        }

        /// <summary>
        /// hh is a 12-hour clock followed by the AM/PM designator from tt; "/" and ":" in a custom
        /// format take the current culture's separators.
        /// </summary>
        public static string ToAppMirrorLogger(this DateTime subject)
        {
            return subject.ToString("MM/dd/yyyy hh:mm:ss.fff tt");
        }
    }
}
