using System;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Dashboard.Controllers
{
    public static class EnumDescription
    {
        /// <summary>The [Description] of the enum member, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
