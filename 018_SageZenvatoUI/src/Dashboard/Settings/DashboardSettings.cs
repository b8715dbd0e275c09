using System;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Dashboard
{
    /// <summary>An entry of a customizable list (a dashboard's modules).</summary>
    public interface ICustomizationItem
    {
        /// <summary>A copy of the entry, to be placed in another list.</summary>
        object CloneAsNew();
    }

    /// <summary>A module of a dashboard: which kind (a DashboardModuleType value).</summary>
    [Serializable]
    public class DashboardSettingsModuleInfo : ICustomizationItem
    {
        public DashboardSettingsModuleInfo()
        {
        }

        public DashboardSettingsModuleInfo(DashboardModuleType moduleType)
        {
            ModuleType = (int)moduleType;
        }

        public int ModuleType { get; set; }

        public virtual object CloneAsNew()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>The System Check module with the checks it shows.</summary>
    [Serializable]
    public class SystemCheckDashboardSettingsModuleInfo : DashboardSettingsModuleInfo
    {
        public SystemCheckDashboardSettingsModuleInfo() : base(DashboardModuleType.SystemHardwareCheck)
        {
        }

        public bool ShowMemoryCheck { get; set; } = true;

        public bool ShowDiskSpaceCheck { get; set; } = true;

        public bool ShowZenvatoUpdatesCheck { get; set; } = true;
    }

    /// <summary>The Data Integrity module with the parts it shows.</summary>
    [Serializable]
    public class DataIntegrityDashboardSettingsModuleInfo : DashboardSettingsModuleInfo
    {
        public DataIntegrityDashboardSettingsModuleInfo() : base(DashboardModuleType.DataIntegrity)
        {
        }

        public bool ShowDataVerification { get; set; } = true;

        public bool ShowInternalAccountingReview { get; set; } = true;
    }

    /// <summary>The Data Maintenance module.</summary>
    [Serializable]
    public class DataMaintenanceDashboardSettingsModuleInfo : DashboardSettingsModuleInfo
    {
        public DataMaintenanceDashboardSettingsModuleInfo() : base(DashboardModuleType.DataMaintenance)
        {
        }
    }

    /// <summary>
    /// The modules a dashboard may show (AvailableItems) and those it shows, in order (CurrentItems).
    /// </summary>
    [Serializable]
    public class DashboardSettings
    {
        public List<ICustomizationItem> AvailableItems { get; } = new List<ICustomizationItem>();

        public List<ICustomizationItem> CurrentItems { get; } = new List<ICustomizationItem>();

        /// <summary>The available module of that kind, or null.</summary>
        public DashboardSettingsModuleInfo GetModuleFromAvailable(DashboardModuleType moduleType)
        {
            foreach (ICustomizationItem item in AvailableItems)
            {
                DashboardSettingsModuleInfo module = item as DashboardSettingsModuleInfo;
                if (module != null && module.ModuleType == (int)moduleType)
                    return module;
            }
            return null;
        }
    }
}
