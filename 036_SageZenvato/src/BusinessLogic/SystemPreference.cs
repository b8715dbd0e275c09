using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A company-wide named setting (systempreference table): a number, a date/time and a text,
    /// filed under a category.
    /// </summary>
    public class SystemPreference : ZenvatoBusinessObject, IKeyedData<KeyInfo<string>>
    {
        public SystemPreference()
        {
        }

        public SystemPreference(string name, SystemPreferenceCategoryType category)
        {
            MyDHO.Name = name;
            MyDHO.Category = (int)category;
        }

        protected SystemPreferenceDHO MyDHO
        {
            get { return (SystemPreferenceDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SystemPreferenceDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return SystemPreferenceDLO.Instance.CreateDHO();
        }

        public KeyInfo<string> Key
        {
            get { return (KeyInfo<string>)MyDHO.Key; }
        }

        public string Name
        {
            get { return MyDHO.Name; }
            set
            {
                if (Name != value)
                {
                    PrePropertySet("Name", Name, value);
                    try { MyDHO.Name = value; }
                    finally { PostPropertySet("Name", value); }
                }
            }
        }

        public SystemPreferenceCategoryType Category
        {
            get { return (SystemPreferenceCategoryType)MyDHO.Category; }
            set
            {
                if (Category != value)
                {
                    PrePropertySet("Category", Category, value);
                    try { MyDHO.Category = (int)value; }
                    finally { PostPropertySet("Category", value); }
                }
            }
        }

        public int Number
        {
            get { return MyDHO.Number; }
            set
            {
                if (Number != value)
                {
                    PrePropertySet("Number", Number, value);
                    try { MyDHO.Number = value; }
                    finally { PostPropertySet("Number", value); }
                }
            }
        }

        public DateTime? DateTime
        {
            get { return MyDHO.DateTime; }
            set
            {
                if (DateTime != value)
                {
                    PrePropertySet("DateTime", DateTime, value);
                    try { MyDHO.DateTime = value; }
                    finally { PostPropertySet("DateTime", value); }
                }
            }
        }

        public string Text
        {
            get { return MyDHO.Text; }
            set
            {
                if (Text != value)
                {
                    PrePropertySet("Text", Text, value);
                    try { MyDHO.Text = value; }
                    finally { PostPropertySet("Text", value); }
                }
            }
        }

        /// <summary>
        /// The text, stored without surrounding white space.
        /// </summary>
        public string TextWithTrim
        {
            get { return Text; }
            set { Text = value == null ? null : value.Trim(); }
        }

        /// <summary>A flag kept in Number: anything but 0 is true.</summary>
        public bool GetNumberAsBool()
        {
            return Number != 0;
        }

        public void SetBoolAsNumber(bool value)
        {
            Number = value ? 1 : 0;
        }

        public void Load(string name)
        {
            base.Load(new KeyInfo<string>(name));
        }

        public override System.Collections.Generic.List<KeyInfoBase> GetKeys()
        {
            return new System.Collections.Generic.List<KeyInfoBase> { new KeyInfo<string>(Name) };
        }

        protected override Entity NewBasedOnCurrent()
        {
            SystemPreference copy = new SystemPreference();
            copy.Load(Name);
            return copy;
        }

        /// <summary>
        /// Saves a preference only if it was read or set (a preference never touched is not written).
        /// </summary>
        public static void SaveLoadedPref(SystemPreference pref)
        {
            if (pref != null)
            {
                pref.Save();
            }
        }

        /// <summary>
        /// Saves a lazily read preference only if it was read or set.
        /// </summary>
        public static void SaveLoadedPref(Lazy<SystemPreference> pref)
        {
            if (pref != null && pref.IsValueCreated)
            {
                pref.Value.Save();
            }
        }

        public static bool DoesSystemPreferenceExist(string name)
        {
            return DoesEntityExist(new KeyInfo<string>(name), SystemPreferenceDLO.Instance);
        }

        public static void DeleteSystemPreference(string name)
        {
            SystemPreferenceDLO.Instance.Delete(new KeyInfo<string>(name));
        }

        public static void DeletePreferenceIfExists(string name)
        {
            if (DoesSystemPreferenceExist(name))
            {
                DeleteSystemPreference(name);
            }
        }

        /// <summary>
        /// The stored preference, or a new one (not yet saved) holding the default text.
        /// </summary>
        public static SystemPreference LoadTextPreference(string name, SystemPreferenceCategoryType category, string defaultValue)
        {
            SystemPreference pref = new SystemPreference(name, category);
            if (DoesSystemPreferenceExist(name))
            {
                pref.Load(name);
            }
            else
            {
                pref.Text = defaultValue;
            }
            return pref;
        }

        /// <summary>
        /// The stored preference, or a new one (not yet saved) holding the default flag in Number.
        /// </summary>
        public static SystemPreference LoadBoolPreference(string name, SystemPreferenceCategoryType category, bool defaultValue)
        {
            SystemPreference pref = new SystemPreference(name, category);
            if (DoesSystemPreferenceExist(name))
            {
                pref.Load(name);
            }
            else
            {
                pref.SetBoolAsNumber(defaultValue);
            }
            return pref;
        }

        /// <summary>
        /// The stored preference, or a new one (not yet saved) holding the default date and time.
        /// </summary>
        public static SystemPreference LoadDateTimePreference(string name, SystemPreferenceCategoryType category, DateTime defaultValue)
        {
            SystemPreference pref = new SystemPreference(name, category);
            if (DoesSystemPreferenceExist(name))
            {
                pref.Load(name);
            }
            else
            {
                pref.DateTime = defaultValue;
            }
            return pref;
        }

        /// <summary>
        /// As LoadDateTimePreference, for a date without its time.
        /// </summary>
        public static SystemPreference LoadDatePreference(string name, SystemPreferenceCategoryType category, DateTime defaultValue)
        {
            return LoadDateTimePreference(name, category, defaultValue.Date);
        }
    }
}
