/*
 * Holds the user's id and demo and new flags under "user_" keys, plus a GUID session generated in
 * the constructor. Each new user object therefore starts with its own session.
 */
using System;
using System.Runtime.InteropServices;
using Sage.Core.Pendo.Properties;

namespace Sage.Core.Pendo
{
    [Guid("8A65B239-04DD-4B88-BA53-7D158F5EE73B")]
    [ComDefaultInterface(typeof(IOPUser))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPUser : OPDictionary<string, string>, IOPUser
    {
        public OPUser(string id, bool isDemo, bool isNew)
        {
            Add("Id", id);
            Add("Session", Guid.NewGuid().ToString());
            // Booleans are stored as "True" or "False" and read back with bool.TryParse, and a
            // missing entry reads as false.
            Add("IsDemo", isDemo.ToString());
            Add("IsNew", isNew.ToString());
        }

        public string Id { get { return TryGetValue("Id"); } }

        public string Session { get { return TryGetValue("Session"); } }

        public bool IsDemo { get { return TryParseBool("IsDemo"); } }

        public bool IsNew { get { return TryParseBool("IsNew"); } }

        internal static OPUser Create(string id, bool isDemo, bool isNew)
        {
            return new OPUser(id, isDemo, isNew);
        }

        internal static OPUser CreateAnonymous()
        {
            // The anonymous user is marked as demo and not new.
            return new OPUser(Resources.DEFAULT_USER_ID, true, false);
        }

        internal override string CreateKey(string name) { return "user_" + base.CreateKey(name); }
    }
}
