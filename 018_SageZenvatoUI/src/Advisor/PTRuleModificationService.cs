/*
 * Restores and saves one user's Advisor rule modifications. When a company opens, the Base64
 * string from user preferences is decoded and read by BinaryFormatter through a binder that
 * rewrites version-qualified type names and limits what types may be resolved. Each RuleMod is
 * then applied with ModifyRule, and initialization is signalled if a RuleStore is attached. Update
 * writes the current modifications back the same way, and closing the company resets the modified
 * rules.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Advisor;
using Sage.Zenvato.BusinessLogic;

using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Maps type names in stored rule modification data to types that can be loaded now. It strips
    /// version details and sends any type outside the four known names through an allow check.
    /// </summary>
    public class AllowAllRuleModVersionsDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type toReturn = null;

            bool namespaceVersionHasBeenChanged = false;
            int namespaceVersionIndex = typeName.IndexOf(", Version");
            int versionEndIndex = 0;
            // The loop ends when no ", Version" is left, or when one has no later "]". In that
            // case the rest of the name is kept as it stands.
            while ((namespaceVersionIndex > -1) && (versionEndIndex > -1)) // * Can only be either one of these two to make the resulting assembly qualified name valid *
            {
                versionEndIndex = typeName.IndexOf("]", namespaceVersionIndex);
                if (versionEndIndex > -1)
                {
                    namespaceVersionHasBeenChanged = true;
                    typeName = typeName.Remove(namespaceVersionIndex, versionEndIndex - namespaceVersionIndex);
                    namespaceVersionIndex = typeName.IndexOf(", Version");
                }
            }

            // The assembly name is trimmed only when the type name was changed and the assembly
            // starts with "Sage.". A ", Version" at index 0 is left alone.
            if ((namespaceVersionHasBeenChanged == true) && (assemblyName.StartsWith("Sage.")))
            {
                namespaceVersionIndex = assemblyName.IndexOf(", Version");
                if (namespaceVersionIndex > 0)
                {
                    assemblyName = assemblyName.Substring(0, namespaceVersionIndex);
                }
            }

            switch (typeName)
            {
                case "MelmeNex.Interfaces.RuleMod":
                    toReturn = typeof(RuleMod);
                    break;
                case "MelmeNex.Interfaces.PropertyMod":
                    toReturn = typeof(PropertyMod);
                    break;
                case "System.Collections.Generic.List`1[[MelmeNex.Interfaces.RuleMod, MelmeNex.PublicInterfaces]]":
                    toReturn = typeof(List<RuleMod>);
                    break;
                case "System.Collections.Generic.List`1[[MelmeNex.Interfaces.PropertyMod, MelmeNex.PublicInterfaces]]":
                    toReturn = typeof(List<PropertyMod>);
                    break;
                default:
                    // If the type cannot be resolved, GetType returns null. That fails
                    // IsAllowedType, so deserialization throws instead of binding to nothing.
                    toReturn = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                    if (!IsAllowedType(toReturn))
                    {
                        throw new SerializationException(string.Format("Type not permitted in rule modification data: {0}", typeName));
                    }
                    break;
            }
            return toReturn;
        }

        /// <summary>
        /// Allows arrays of allowed elements, primitives, enums, string, decimal, DateTime,
        /// TimeSpan and Guid. It also allows List&lt;&gt; or Nullable&lt;&gt; when every argument
        /// is allowed, and any type from RuleMod's assembly. Dictionary&lt;string,int&gt; is
        /// rejected.
        /// </summary>
        private static bool IsAllowedType(Type type)
        {
            if (type == null)
                return false;
            if (type.IsArray)
                return IsAllowedType(type.GetElementType());
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                return true;
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                if (definition != typeof(List<>) && definition != typeof(Nullable<>))
                    return false;
                return type.GetGenericArguments().All(IsAllowedType);
            }
            return type.Assembly == typeof(RuleMod).Assembly;
        }
    }

    /// <summary>
    /// Zenvato implementation of the RuleModificationService interface.  Stores rule modifications into the 
    /// Zenvato user preferences table
    /// </summary>
    public class PTRuleModificationService : RuleModificationService
    {
        #region Constructors
        public PTRuleModificationService()
        {
            // Each company open reapplies the stored modifications, and each close resets them.
            CompanyContext.Instance.CompanyOpened += new CompanyOpenedEventHandler(CompanyOpened);
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(CompanyClosed);
        }
        #endregion Constructors

        #region Event Handlers

        private void CompanyOpened(object sender, CompanyOpenedEventArgs e)
        {
            String serializedRuleMods = AdvisorUserPrefModel.GetRuleModifications();
            List<RuleMod> toProcess = new List<RuleMod>();
            // A null or empty preference leaves the list empty, so nothing is modified, but the
            // initialized notice below can still fire.
            if (!string.IsNullOrEmpty(serializedRuleMods))
            {
                BinaryFormatter binForm = new BinaryFormatter();
                binForm.Binder = new AllowAllRuleModVersionsDeserializationBinder();
                using (MemoryStream memStream = new System.IO.MemoryStream(Convert.FromBase64String(serializedRuleMods), false))
                {
                    // The stored root must be a List<RuleMod>; any other root type fails this cast
                    // with an InvalidCastException.
                    toProcess = (List<RuleMod>)binForm.Deserialize(memStream);
                }
            }
            foreach (RuleMod ruleMod in toProcess)
            {
                ModifyRule(ruleMod);
            }
            // Initialization is announced only when a RuleStore is attached. Otherwise listeners
            // are not told that modifications were applied.
            if (RuleStore != null)
            {
                OnServiceInitialized();
            }
        }

        private void CompanyClosed(object sender, EventArgs e)
        {
            ResetModifiedRules();
        }

        #endregion  Event Handlers

        /// <summary>
        /// This method called automatically when rule mods are changed using ModifyRule or ResetRule
        /// </summary>
        protected override void Update()
        {
            // Get current list of rule mods into a string
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binForm = new BinaryFormatter();
            // Saves the values of m_ruleMods as a List<RuleMod>, the same shape CompanyOpened
            // casts to when reading.
            binForm.Serialize(memStream, m_ruleMods.Values.ToList());
            string toSave = Convert.ToBase64String(memStream.ToArray());
            memStream.Close();

            AdvisorUserPrefModel.SaveRuleModifications(toSave);
        }

        /// <summary>
        /// Adds functionality to notify that rules have been modified (so that rule highlighting may occur).
        /// </summary>
        protected override void OnServiceInitialized()
        {
            base.OnServiceInitialized();
            // Runs after the base notification so the Advisor is told the modifications are in
            // place and can highlight rules.
            InProductAdvisor.Instance.SavedMessageNotifier.NotifyThatRuleModsAreApplied();
        }

    }
}
