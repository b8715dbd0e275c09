/*
 * Base for verbs that apply a JSON object to entities of one type within a company. A verb's name,
 * verb text, schema, description, hidden flag and properties all come from the VerbDescription
 * whose name matches VerbName. Applying a verb parses the JSON, resolves the company for the
 * context's dataset and passes both to the derived OnApplyVerb. Helpers here read the key, link
 * fields and description. SetEntityProperties copies each present, assignable property onto the
 * entity through ReflectionHelper, using the property's Value as the reflection path.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using System;
using System.Linq;
using Sage.Data.Exchange.SyveVik.Properties;

namespace Sage.Data.Exchange.SyveVik.Verbs
{
    public abstract class EntityVerb<EntityType> : VerbType where EntityType : Entity
    {
        #region protected abstract

        protected abstract string VerbName { get; }
        protected abstract void OnApplyVerb(VerbDataContext context, Company company, JObject json);
        #endregion

        #region protected
        /// <summary>
        /// Created on first use and kept for the lifetime of this verb instance.
        /// </summary>
        protected GuidMappingsHelper GuidMappings
        {
            get
            {
                if (_GuidMappings == null)
                {
                    _GuidMappings = new GuidMappingsHelper();
                }
                return _GuidMappings;
            }
        }
        #endregion

        #region public
        public VerbDescription VerbDesc
        {
            get
            {
                // Cached after the first successful lookup; it stays null, and is searched again
                // on later reads, while no description has this VerbName.
                if (_verbDescription == null)
                {
                    _verbDescription = VerbDescription.VerbDescriptions.Find(v => v.Name == VerbName);
                }
                return _verbDescription;
            }
        }
        /// <summary>
        /// Reads the token of the unique-id property and parses a Guid from its Value, so the key
        /// must be present and hold Guid text.
        /// </summary>
        public Guid GetKeyFromJson(JObject json)
        {
            object value = null;
            GetValue(json, GetKeyProperty(), out value);
            return new Guid(((dynamic)value).Value);
        }
        public string GetLinkType(JObject json)
        {
            object value = null;
            // The description property is matched by name ignoring case, but the JSON is then read
            // with that property's exact Name.
            var property = this.VerbDesc.Properties.FirstOrDefault(x => String.Compare(x.Name, "linkType", true) == 0);
            GetValue(json, property, out value);
            return (string)((dynamic)value).Value;
        }

        public string GetLinkId(JObject json)
        {
            object value = null;
            var property = this.VerbDesc.Properties.FirstOrDefault(x => String.Compare(x.Name, "linkId", true) == 0);
            GetValue(json, property, out value);
            return (string)((dynamic)value).Value;
        }

        public void SetEntityProperties(object entity, JObject json)
        {
            foreach (VerbProperty property in this.VerbDesc.Properties)
            {
                object value = null;
                object validatedValue = null;
                // A property is skipped when its key is absent from the JSON or it is marked
                // notAssignable; a null result from GetValidatedPropertyValue also skips it.
                if (GetValue(json, property, out value) == true && property.IsNotAssignable == false)
                {
                    if ((validatedValue = GetValidatedPropertyValue(property.Name, value)) != null)
                    {
                        // Casting to dynamic binds AssignValue at run time, so entity must really
                        // be an EntityType.
                        AssignValue((dynamic)entity, property, validatedValue);
                    }
                }
            }
        }
        #endregion

        #region protected virtual
        protected override void OnApplyVerb(VerbDataContext context, string jsonObject)
        {
            JObject json = JObject.Parse(jsonObject);
            // Adapter must be the concrete DataSyncAppService for this cast; the company is
            // resolved from context.Dataset before the derived overload runs.
            Company company = APIAccess.AccessCompany((DataSyncAppService)Adapter, context.Dataset);
            this.OnApplyVerb(context, company, json);
        }

        protected virtual object GetValidatedPropertyValue(string propertyName, object value)
        {
            throw new System.Exception("Not Implemented");
        }
        protected string GetDescriptionValue(JObject json)
        {
            object value = null;
            // A VerbProperty built here is not Required, so a missing description yields an empty
            // string instead of throwing; a present one is turned into text by Convert.ToString.
            GetValue(json, new VerbProperty() { Name = "description" }, out value);
            if (value == null)
                return string.Empty;

            return Convert.ToString(value);
        }
        protected bool GetValue(JObject json, VerbProperty property, out object value)
        {
            // Only a missing key counts as absent; an explicit JSON null is still a token and
            // returns true. A missing required property throws CantFindRequiredProperty.
            if (json[property.Name] == null)
            {
                if (property.Required)
                {
                    throw new Exception(string.Format(Resources.CantFindRequiredProperty, property.Name));
                }
                else
                {
                    value = null;
                    return false;
                }
            }
            else
            {
                // Value<object> returns the token itself, so callers receive a JToken and read its
                // Value or ToString.
                value = ((JToken)json).Value<object>(property.Name);
                return true;
            }
        }
        protected void AssignValue(EntityType entity, VerbProperty property, object value)
        {
            // property.Value is the dot path inside the entity, e.g. Address.City, not the JSON
            // value.
            ReflectionHelper.SetValue(property.Value, entity, value);
        }
        #endregion

        #region Constructor
        public EntityVerb(IDataSyncAppService adapter)
        {
            base.Adapter = adapter;
        }
        #endregion

        #region Implementation
        protected override Sage.Data.Exchange.Model.VerbTypeCapabilities OnGetCapabilities()
        {
            // Each verb built on this class reports no capabilities.
            return VerbTypeCapabilities.None;
        }

        protected override string OnGetName()
        {
            return VerbDesc.Name;
        }

        protected override ObjectSchema OnGetSchema()
        {
            return VerbDesc.GetObjectSchema();
        }

        protected override string OnGetVerb()
        {
            return VerbDesc.Verb;
        }

        protected VerbProperty GetKeyProperty()
        {
            // Throws when no property is marked isUniqueId; if several are marked, the first in
            // list order is used.
            return VerbDesc.Properties.First(v => v.IsUniqueId);
        }

        protected override string OnGetDescription()
        {
            return VerbDesc.Description;
        }

        protected override bool OnGetHidden()
        {
            return VerbDesc.Hidden;
        }

        private GuidMappingsHelper _GuidMappings;
        private VerbDescription _verbDescription;

        /// <summary>
        /// Builds a reference from the key token's text, which must parse as a Guid. An absent key
        /// that is not required throws ValueNotSuppliedForKeyProperty.
        /// </summary>
        protected EntityReference<EntityType> GetEntityReferenceFromKey(JObject json)
        {
            VerbProperty keyProperty = GetKeyProperty();
            object value;
            if (GetValue(json, keyProperty, out value))
            {
                return EntityReference.Create<EntityType>(new Guid(value.ToString()));
            }
            else
            {
                throw new ArgumentException(string.Format(Resources.ValueNotSuppliedForKeyProperty, keyProperty.Name));
            }
        }
        #endregion
    }
}
