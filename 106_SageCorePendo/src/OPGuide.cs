/*
 * Defines the string-keyed dictionaries that back the account, user, guide and tracking data, plus
 * the collection of guide events. OPDictionary passes every name through an overridable CreateKey,
 * so each subclass adds its own prefix, and reads, writes and the query-string form all see the
 * same keys. Typed getters parse the stored text back into numbers and booleans. OPGuideEvents
 * keeps one guide event per module/feature key and can drop the ones not dismissed.
 */
using System;
using System.Drawing;
using System.Text;
using System.Web;

using Sage.Core.Pendo.Properties;

namespace Sage.Core.Pendo
{
    public class OPDictionary<K, T> : System.Collections.Generic.Dictionary<string, T>
    {
        /// <summary>
        /// Applies CreateKey before the lookup, so callers pass plain names; a missing entry
        /// returns the default of T.
        /// </summary>
        public T TryGetValue(string name)
        {
            T value;
            if (TryGetValue(CreateKey(name), out value)) return value;
            return default(T);
        }

        public int TryParseInt(string name)
        {
            int value;
            // Appending "" turns a missing value into an empty string, which fails to parse and
            // yields 0.
            if (int.TryParse(TryGetValue(name) + "", out value))
            {
                return value;
            }
            return 0;
        }

        public bool TryParseBool(string name)
        {
            bool value;
            if (bool.TryParse(TryGetValue(name) + "", out value))
            {
                return value;
            }
            return false;
        }

        /// <summary>
        /// Hides the base Add so that the name goes through CreateKey and an existing entry is
        /// replaced rather than causing a throw. When the created key fails the Something check,
        /// the value is dropped.
        /// </summary>
        public new void Add(string name, T value)
        {
            var key = CreateKey(name);
            if (key.Something())
            {
                if (ContainsKey(key)) Remove(key);
                base.Add(key, value);
            }
        }

        /// <summary>
        /// Produces "key=value" pairs joined by "&amp;", escaping values but not keys; for example,
        /// value "a b" under "user_id" becomes "user_id=a%20b".
        /// </summary>
        public override string ToString()
        {
            var output = new StringBuilder();
            foreach (var i in this)
            {
                if (output.Length != 0) output.Append("&");
                output.Append(i.Key + "=" + Uri.EscapeDataString(i.Value.ToString()));
            }
            return output.ToString();
        }

        internal virtual string CreateKey(string name)
        {
            return name.ToLowerInvariant();
        }
    }

    public class OPGuide : OPDictionary<string, string>
    {
        internal OPGuide(string id, string module, string feature = "")
        {
            Add("Id", id);
            Add("Module", module);
            Add("Feature", feature);
        }

        public string Id { get { return TryGetValue("Id"); } }

        public string Module { get { return TryGetValue("Module"); } }

        public string Feature { get { return TryGetValue("Feature"); } }

        public string Name { get { return TryGetValue("Name"); } set { Add("Name", value); } }

        public string Kind { get { return TryGetValue("Kind"); } set { Add("Kind", value); } }

        public int Steps { get { return TryParseInt("Steps"); } set { Add("Steps", value + ""); } }

        public string LaunchMethod { get { return TryGetValue("LaunchMethod"); } set { Add("LaunchMethod", value); } }

        public bool AutoHeight { get { return TryParseBool("AutoHeight"); } set { Add("AutoHeight", value + ""); } }

        public int Width { get { return TryParseInt("Width"); } set { Add("Width", value + ""); } }

        public int Height { get { return TryParseInt("Height"); } set { Add("Height", value + ""); } }

        /// <summary>
        /// Width 400 with Height 0 gives Size.Empty; a real size needs both values to be positive.
        /// </summary>
        public Size Size { get { return (Width <= 0 || Height <= 0) ? Size.Empty : new Size(Width, Height); } }

        public bool SizableGuideRequested { get { return TryParseInt(Resources.VAR_GUIDE_BORDER_SIZABLE) != 0; } }

        public bool ModelessGuideRequested { get { return TryParseInt(Resources.VAR_GUIDE_MODELESS) != 0; } }

        public string WindowTitle { get { return TryGetValue(Resources.VAR_GUIDE_WINDOW_TITLE); } }

        internal override string CreateKey(string name)
        {
            return "guide_" + base.CreateKey(name);
        }
    }

    public class OPGuideEvents : System.Collections.Generic.Dictionary<string, OPGuideEventArgs>
    {
        public void Add(OPGuideEventArgs args)
        {
            // The first event stored for a key is kept, and later ones with the same key are
            // ignored.
            if (!ContainsKey(args.Key))
            {
                base.Add(args.Key, args);
            }
        }

        internal void SyncWith(OPGuideEventArgs args)
        {
            OPGuideEventArgs item;
            if (TryGetValue(args.Key, out item))
            {
                // Only the dismissed flag is copied onto the stored instance; the passed object
                // itself is not stored.
                item.Dismissed = args.Dismissed;
            }
        }

        public void Clear(bool keepDismissed)
        {
            if (Count != 0)
            {
                if (keepDismissed)
                {
                    // The keys are copied first because removing entries while enumerating the
                    // dictionary would throw.
                    var keys = new string[Count];
                    Keys.CopyTo(keys, 0);
                    foreach (var k in keys)
                    {
                        OPGuideEventArgs item;
                        // With keepDismissed set, only dismissed events survive.
                        if (TryGetValue(k, out item) && !item.Dismissed)
                        {
                            Remove(k);
                        }
                    }
                }
                else
                {
                    base.Clear();
                }
                return;
            }
        }
        public override string ToString()
        {
            var output = new StringBuilder();
            foreach (var i in this)
            {
                if (output.Length != 0) output.Append("\t");
                output.Append(i.Key);
            }
            return output.ToString();
        }
    }
}
