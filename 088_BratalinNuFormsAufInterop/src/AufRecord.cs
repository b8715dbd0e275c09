/*
 * Holds one record's field values keyed by field name, tagged with a record type. GetValue returns
 * "" for a missing field instead of throwing, and ToString renders the type followed by key=value
 * pairs.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.AufInterop
{
    public class AufRecord : Dictionary<string, string>
    {
        // Our own GetValue
        public string GetValue(string fieldName)
        {
            if (this.ContainsKey(fieldName))
            {
                return this[fieldName];
            }

            return "";
        }
        
        // The name of the record's line type (Dynamic)
        public virtual string RecordType { get; set; }

        // For easier debugging
        public override string ToString()
        {
            string ret = this.RecordType + " ";
            // Despite its name, this flag is set after the first pair, so every later pair gets a
            // ", " before it; keys {1=TX, 2=5} on type RDS give "RDS 1=TX, 2=5".
            bool first = false;

            foreach (string key in this.Keys)
            {
                if (first)
                {
                    ret += ", ";
                }

                first = true;
                ret += key;
                ret += "=";
                ret += this[key];
            }

            return ret;
        }
    }

}
