/*
 * A track is a named group of tracking values whose keys are prefixed with its lowercased id. The
 * tracking collection joins all its tracks into one query string.
 */
using System.Text;

namespace Sage.Core.Pendo
{
    public class OPTrack : OPDictionary<string, string>
    {
        public OPTrack(string id)
        {
            Id = id.ToLowerInvariant();
        }

        public string Id { get; }

        internal override string CreateKey(string name)
        {
            // For id "Nav" and name "Step" the key is "nav+step".
            return Id + "+" + base.CreateKey(name);
        }
    }

    public class OPTracking : OPDictionary<string, OPTrack>
    {
        public override string ToString()
        {
            var output = new StringBuilder();
            foreach (var i in this)
            {
                if (output.Length != 0) output.Append("&");
                output.Append(i.Value.ToString());
            }
            return output.ToString();
        }
    }
}
