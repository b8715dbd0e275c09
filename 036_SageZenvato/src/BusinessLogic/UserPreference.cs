using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One setting of one user (userpreference table), keyed by category, user and preference key;
    /// the value is kept as a string or as an integer.
    /// </summary>
    public class UserPreference : ZenvatoBusinessObject, IKeyedData<KeyInfo<string, string, string>>
    {
        public UserPreference()
        {
        }

        protected UserPreferenceDHO MyDHO
        {
            get { return (UserPreferenceDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return UserPreferenceDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return UserPreferenceDLO.Instance.CreateDHO();
        }

        public KeyInfo<string, string, string> Key
        {
            get { return (KeyInfo<string, string, string>)MyDHO.Key; }
        }

        public string CategoryID
        {
            get { return MyDHO.CategoryID; }
            set { MyDHO.CategoryID = value; }
        }

        public string UserID
        {
            get { return MyDHO.UserID; }
            set { MyDHO.UserID = value; }
        }

        public string PreferenceKeyID
        {
            get { return MyDHO.PreferenceKeyID; }
            set { MyDHO.PreferenceKeyID = value; }
        }

        public string StringPreferenceKeyValue
        {
            get { return MyDHO.StringPreferenceKeyValue; }
            set
            {
                if (StringPreferenceKeyValue != value)
                {
                    PrePropertySet("StringPreferenceKeyValue", StringPreferenceKeyValue, value);
                    try { MyDHO.StringPreferenceKeyValue = value; }
                    finally { PostPropertySet("StringPreferenceKeyValue", value); }
                }
            }
        }

        public int IntegerPreferenceKeyValue
        {
            get { return MyDHO.IntegerPreferenceKeyValue; }
            set
            {
                if (IntegerPreferenceKeyValue != value)
                {
                    PrePropertySet("IntegerPreferenceKeyValue", IntegerPreferenceKeyValue, value);
                    try { MyDHO.IntegerPreferenceKeyValue = value; }
                    finally { PostPropertySet("IntegerPreferenceKeyValue", value); }
                }
            }
        }

        public override System.Collections.Generic.List<KeyInfoBase> GetKeys()
        {
            return new System.Collections.Generic.List<KeyInfoBase> { MyDHO.Key };
        }

        public static bool DoesUserPreferenceExist(string categoryID, string userID, string preferenceKeyID)
        {
            return DoesEntityExist(new KeyInfo<string, string, string>(categoryID, userID, preferenceKeyID), UserPreferenceDLO.Instance);
        }

        public static void DeleteUserPreference(string categoryID, string userID, string preferenceKeyID)
        {
            UserPreferenceDLO.Instance.Delete(new KeyInfo<string, string, string>(categoryID, userID, preferenceKeyID));
        }
    }

    /// <summary>
    /// A user preference of one value type, loaded on construction when it is stored.
    /// </summary>
    public abstract class TypedUserPreference<T>
    {
        private readonly UserPreference m_preference = new UserPreference();
        private bool m_stored;

        protected TypedUserPreference(string categoryID, string userID, string preferenceKeyID)
        {
            m_stored = UserPreference.DoesUserPreferenceExist(categoryID, userID, preferenceKeyID);
            if (m_stored)
            {
                m_preference.Load(new KeyInfo<string, string, string>(categoryID, userID, preferenceKeyID));
            }
            else
            {
                m_preference.CategoryID = categoryID;
                m_preference.UserID = userID;
                m_preference.PreferenceKeyID = preferenceKeyID;
            }
        }

        protected UserPreference Preference
        {
            get { return m_preference; }
        }

        /// <summary>True when the preference is in the database.</summary>
        public bool StoredPreferenceExists
        {
            get { return m_stored; }
        }

        public abstract T UserPreferenceValue { get; set; }

        public void Save()
        {
            m_preference.Save();
            m_stored = true;
        }

        public void Delete()
        {
            if (m_stored)
            {
                UserPreference.DeleteUserPreference(m_preference.CategoryID, m_preference.UserID, m_preference.PreferenceKeyID);
                m_stored = false;
                m_preference.ResetAsAdded();
            }
        }

        public static bool DoesUserPreferenceExist(string categoryID, string userID, string preferenceKeyID)
        {
            return UserPreference.DoesUserPreferenceExist(categoryID, userID, preferenceKeyID);
        }

        public static void DeleteUserPreference(string categoryID, string userID, string preferenceKeyID)
        {
            UserPreference.DeleteUserPreference(categoryID, userID, preferenceKeyID);
        }
    }

    /// <summary>A text user preference.</summary>
    public class StringUserPreference : TypedUserPreference<string>
    {
        public StringUserPreference(string categoryID, string userID, string preferenceKeyID)
            : base(categoryID, userID, preferenceKeyID)
        {
        }

        public override string UserPreferenceValue
        {
            get { return Preference.StringPreferenceKeyValue; }
            set { Preference.StringPreferenceKeyValue = value; }
        }
    }

    /// <summary>
    /// A yes/no user preference, kept in the integer value.
    /// </summary>
    public class BoolUserPreference : TypedUserPreference<bool>
    {
        public BoolUserPreference(string categoryID, string userID, string preferenceKeyID)
            : base(categoryID, userID, preferenceKeyID)
        {
        }

        public override bool UserPreferenceValue
        {
            get { return Preference.IntegerPreferenceKeyValue != 0; }
            set { Preference.IntegerPreferenceKeyValue = value ? 1 : 0; }
        }
    }
}
