using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A named setting of the installation, kept in the global database (EnvironmentSettings) for
    /// every company and workstation: a number, a date/time and a text under a category and a name.
    /// Made with a category and a name, it holds the stored setting when there is one.
    /// </summary>
    public class EnvironmentSetting : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public EnvironmentSetting()
        {
        }

        public EnvironmentSetting(string category, string valueName)
        {
            KeyInfo<string, string> key = new KeyInfo<string, string>(category, valueName);
            if (DoesEntityExist(key, EnvironmentSettingDLO.Instance))
            {
                Load(key);
                StoredSettingExists = true;
            }
            else
            {
                MyDHO.Category = category;
                MyDHO.ValueName = valueName;
            }
        }

        internal EnvironmentSetting(EnvironmentSettingDHO dho)
        {
            SetDHO(dho);
            StoredSettingExists = true;
        }

        protected EnvironmentSettingDHO MyDHO
        {
            get { return (EnvironmentSettingDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return EnvironmentSettingDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return EnvironmentSettingDLO.Instance.CreateDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>True when the setting was found stored (or has been saved).</summary>
        public bool StoredSettingExists { get; private set; }

        public string Category
        {
            get { return MyDHO.Category; }
            set
            {
                if (Category != value)
                {
                    PrePropertySet("Category", Category, value);
                    try { MyDHO.Category = value; }
                    finally { PostPropertySet("Category", value); }
                }
            }
        }

        public string ValueName
        {
            get { return MyDHO.ValueName; }
            set
            {
                if (ValueName != value)
                {
                    PrePropertySet("ValueName", ValueName, value);
                    try { MyDHO.ValueName = value; }
                    finally { PostPropertySet("ValueName", value); }
                }
            }
        }

        /// <summary>
        /// With it on, a failed save (a concurrency or duplicate error) is thrown as it is, with no
        /// merge with the stored row first.
        /// </summary>
        public bool TurnOffCustomSaveErrorHandling
        {
            get { return MergeRule == TableMergeRule.None; }
            set
            {
                if (value)
                {
                    MergeRule = TableMergeRule.None;
                }
            }
        }

        /// <summary>Loads the stored setting of the category and name; false when there is none.</summary>
        public bool TryLoad(string category, string valueName)
        {
            bool found = TryLoad(new KeyInfo<string, string>(category, valueName));
            StoredSettingExists = found;
            return found;
        }

        public int NumericValue
        {
            get { return MyDHO.NumericValue; }
            set
            {
                if (NumericValue != value)
                {
                    PrePropertySet("NumericValue", NumericValue, value);
                    try { MyDHO.NumericValue = value; }
                    finally { PostPropertySet("NumericValue", value); }
                }
            }
        }

        public DateTime? DateTimeValue
        {
            get { return MyDHO.DateTimeValue; }
            set
            {
                if (DateTimeValue != value)
                {
                    PrePropertySet("DateTimeValue", DateTimeValue, value);
                    try { MyDHO.DateTimeValue = value; }
                    finally { PostPropertySet("DateTimeValue", value); }
                }
            }
        }

        public string TextValue
        {
            get { return MyDHO.TextValue; }
            set
            {
                if (TextValue != value)
                {
                    PrePropertySet("TextValue", TextValue, value);
                    try { MyDHO.TextValue = value; }
                    finally { PostPropertySet("TextValue", value); }
                }
            }
        }

        public override void Save()
        {
            base.Save();
            StoredSettingExists = true;
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(MyDHO.GuidKey), new KeyInfo<string, string>(Category, ValueName) };
        }

        protected override Entity NewBasedOnCurrent()
        {
            EnvironmentSetting copy = new EnvironmentSetting();
            copy.Load(new KeyInfo<Guid>(MyDHO.GuidKey));
            return copy;
        }

        /// <summary>Removes the stored setting, if there is one.</summary>
        public static void DeleteEnvironmentSetting(string category, string valueName)
        {
            KeyInfo<string, string> key = new KeyInfo<string, string>(category, valueName);
            if (DoesEntityExist(key, EnvironmentSettingDLO.Instance))
            {
                EnvironmentSettingDLO.Instance.Delete(key);
            }
        }

        /// <summary>Every stored setting of a category.</summary>
        public static EnvironmentSetting[] GetEnvironmentSettings(string category)
        {
            List<EnvironmentSetting> settings = new List<EnvironmentSetting>();
            using (DbOperationContext operation = EnvironmentSettingDLO.Instance.GetDbOperationContext(true))
            {
                foreach (EnvironmentSettingDHO dho in EnvironmentSettingDLO.Instance.LoadAll((EntitySortOrder)null, operation))
                {
                    if (string.Equals(dho.Category, category, StringComparison.OrdinalIgnoreCase))
                    {
                        settings.Add(new EnvironmentSetting(dho));
                    }
                }
            }
            return settings.ToArray();
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the installation's settings (EnvironmentSetting), loaded with a filter.</summary>
    public class EnvironmentSettingList : ZenvatoEntityList
    {
        public EnvironmentSettingList() : this(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.EnvironmentSettingDHODataSource())) { }

        public EnvironmentSettingList(EntityDHOList dhos) : base(dhos) { }

        /// <summary>Loads the settings the filter keeps.</summary>
        public void LoadAll(EntityFilter filter)
        {
            Load(filter);
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return (Sage.Zenvato.DataTypes.PropertyEnums.EnvironmentSettingProperty)Enum.Parse(typeof(Sage.Zenvato.DataTypes.PropertyEnums.EnvironmentSettingProperty), propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new EnvironmentSetting((EnvironmentSettingDHO)dho);
        }

        public new EnvironmentSetting this[int index]
        {
            get { return (EnvironmentSetting)ListInterface[index]; }
            set { ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return EnvironmentSettingDLO.Instance; }
        }
    }
}
