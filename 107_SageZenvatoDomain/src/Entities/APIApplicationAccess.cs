/*
 * Wraps a business-logic API application access record as a domain entity, finds the record that
 * matches a set of application credentials, and computes checksum keys from those credentials.
 * Lookups try the exact checksum key carried in the credentials first. If that fails, they fall
 * back to the most recent signed record matched on application name, product name, certificate
 * hash, publisher and signing authority. Each property forwards to the wrapped entity, and each
 * setter writes and calls PostPropertySet only when the value changes. The static query-support
 * methods map domain property names onto wrapped-entity names for filtering, sorting and value
 * conversion, and hand any other name to the base domain entity helpers.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents the access privs for a given Application of a given Publisher for a given Zenvato userId.
    /// This is essentially permission information that equates meaningful credential information that can be used
    /// to authorize an entity's access to the API.
    /// This also enables the original need for this information which is the security "call out" technology. The call out contains the
    /// credentials to be vetted.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.APIApplicationAccess))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.APIApplicationAccessFactory))]
    public class APIApplicationAccess : BaseDomainEntity
    {
        /// <summary>
        /// Returns true when a record exists for the exact checksum key, otherwise true when a
        /// signed record exists for the same five identifying fields. Version, application checksum
        /// and the supplemental values are not passed to the fallback lookup. The credentials
        /// argument is dereferenced at once, so a null value throws before any lookup runs.
        /// </summary>
        public static bool DoesAnyAPIApplicationAccessExist(ApplicationCredentials credentials)
        {
            bool doesAPIApplicationAccessExist = Sage.Zenvato.BusinessLogic.APIApplicationAccess.DoesAPIApplicationAccessExist(credentials.ChecksumKey);

            // The signed-record query runs only when the exact-key lookup fails, so a credentials
            // set with a known checksum key costs one query.
            if (!doesAPIApplicationAccessExist)
            {
                // The fetched record is only compared with null to produce the boolean and is then
                // discarded; GetAPIApplicationAccess repeats the same lookup when the caller needs
                // the record itself.
                doesAPIApplicationAccessExist = (null != Sage.Zenvato.BusinessLogic.APIApplicationAccess.GetMostRecentSignedAPIApplicationAccessRecord(
                                                                                                                                                            credentials.ApplicationName,
                                                                                                                                                            credentials.ProductName,
                                                                                                                                                            credentials.ApplicationCertificateHash,
                                                                                                                                                            credentials.PublisherName,
                                                                                                                                                            credentials.ApplicationSigningAuthority));
            }

            return (doesAPIApplicationAccessExist);
        }


        /// <summary>
        /// Follows the same two-stage lookup as DoesAnyAPIApplicationAccessExist, but returns the
        /// matching record wrapped as a domain entity built by the owning context's factory.
        /// Returns null when neither stage finds a record, so callers must check the result before
        /// use.
        /// </summary>
        public static APIApplicationAccess GetAPIApplicationAccess(CompanyContext owningContext, ApplicationCredentials credentials)
        {
            APIApplicationAccess domainAppAccess = null;

            bool doesAPIApplicationAccessExist = Sage.Zenvato.BusinessLogic.APIApplicationAccess.DoesAPIApplicationAccessExist(credentials.ChecksumKey);

            if (doesAPIApplicationAccessExist)
            {
                // A fresh business-logic entity is created and then loaded by checksum key. The
                // existence check just above means Load is reached only for a key already reported
                // to exist.
                Sage.Zenvato.BusinessLogic.APIApplicationAccess zenvatoEntity = new Sage.Zenvato.BusinessLogic.APIApplicationAccess();

                zenvatoEntity.Load(credentials.ChecksumKey);

                // Wrapping goes through the context's factory rather than the internal
                // constructor, so the domain entity is created and tracked by that context.
                domainAppAccess = owningContext.Factories.APIApplicationAccessFactory.Create(zenvatoEntity);
            }
            else //cehck to see if someone signed this particular application...
            {
                // The fallback record is matched only on these five fields. Its stored checksum
                // key can therefore differ from credentials.ChecksumKey, for example when the
                // application version or checksums differ from those the record was signed with.
                Sage.Zenvato.BusinessLogic.APIApplicationAccess zenvatoEntity = Sage.Zenvato.BusinessLogic.APIApplicationAccess.GetMostRecentSignedAPIApplicationAccessRecord(
                                                                                                                                                                credentials.ApplicationName,
                                                                                                                                                                credentials.ProductName,
                                                                                                                                                                credentials.ApplicationCertificateHash,
                                                                                                                                                                credentials.PublisherName,
                                                                                                                                                                credentials.ApplicationSigningAuthority);

                // A null result means no signed record exists, and domainAppAccess keeps its
                // initial null.
                if (null != zenvatoEntity)
                {
                    domainAppAccess = owningContext.Factories.APIApplicationAccessFactory.Create(zenvatoEntity);
                }
            }

            return (domainAppAccess);
        }


        /// <summary>
        /// Delegates to the wrapped entity, so the key is whatever the business-logic computation
        /// yields from the wrapped entity's current field values.
        /// </summary>
        public string ComputeChecksumKey()
        {
            return (MyEntity.ComputeChecksumKey());
        }


        /// <summary>
        /// Computes a checksum key from nine credential fields. With a null appAccess it uses a
        /// temporary business-logic entity. Otherwise it overwrites those fields on appAccess
        /// itself, which mutates the caller's entity. Access, DEKId, UserName, ValidationCheck and
        /// ChecksumKey are not assigned by this method, and the computed key is returned rather
        /// than written to the ChecksumKey property.
        /// </summary>
        public static string ComputeChecksumKey(ApplicationCredentials applicationCredentials, APIApplicationAccess appAccess)
        {
            string checksumKey = null;

            if (null == appAccess)
            {
                // The temporary entity is never wrapped in a domain entity, so no PostPropertySet
                // notifications are raised on this path.
                checksumKey = new Sage.Zenvato.BusinessLogic.APIApplicationAccess()
                            {
                                Name = applicationCredentials.ApplicationName,
                                ProductName = applicationCredentials.ProductName,
                                Version = applicationCredentials.ApplicationVersion,
                                Publisher = applicationCredentials.PublisherName,
                                SigningAuthority = applicationCredentials.ApplicationSigningAuthority,
                                CertificateHash = applicationCredentials.ApplicationCertificateHash,
                                ApplicationChecksum = applicationCredentials.ApplicationChecksum,
                                SupplementalDescription = applicationCredentials.SupplementalDescription,
                                SupplementalChecksum = applicationCredentials.SupplementalChecksum
                            }.ComputeChecksumKey();
            }
            else
            {
                // These assignments go through the domain setters, so each field that actually
                // changes raises PostPropertySet, while fields already equal to the credential
                // value are skipped.
                appAccess.Name = applicationCredentials.ApplicationName;
                appAccess.ProductName = applicationCredentials.ProductName;
                appAccess.Version = applicationCredentials.ApplicationVersion;
                appAccess.Publisher = applicationCredentials.PublisherName;
                appAccess.SigningAuthority = applicationCredentials.ApplicationSigningAuthority;
                appAccess.CertificateHash = applicationCredentials.ApplicationCertificateHash;
                appAccess.ApplicationChecksum = applicationCredentials.ApplicationChecksum;
                appAccess.SupplementalDescription = applicationCredentials.SupplementalDescription;
                appAccess.SupplementalChecksum = applicationCredentials.SupplementalChecksum;

                // The key is computed only after all nine assignments so it reflects the
                // credentials. Moving this call earlier would return a key built from the entity's
                // previous values.
                checksumKey = appAccess.ComputeChecksumKey();
            }

            return (checksumKey);
        }


        #region standard domain boilerplate
        /// <summary>
        /// Internal, so code outside the assembly obtains instances through the factory, as
        /// GetAPIApplicationAccess does.
        /// </summary>
        internal APIApplicationAccess(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.APIApplicationAccess zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        //Type safe key property accessor for APIApplicationAccess
        public new EntityReference<APIApplicationAccess> Key { get { return ((EntityReference<APIApplicationAccess>)KeyAsBaseType); } }
        //Construct type safe key reference for APIApplicationAccess
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key comes from the wrapped entity's own keys. The query-support methods below
            // treat it as a single int (KeyInfo<int>) exposed under the lower-level name
            // RecordNumber.
            return (EntityReference.Create<APIApplicationAccess>(WrappedEntity.GetKeys()));
        }

        //Specific domain entity type for wrapped entity
        internal Sage.Zenvato.BusinessLogic.APIApplicationAccess MyEntity
        {
            // The cast throws InvalidCastException if the base class ever holds a wrapped entity
            // of another type.
            get { return ((Sage.Zenvato.BusinessLogic.APIApplicationAccess)WrappedEntity); }
        }
        #endregion

        #region domain property definitions
        /// <summary>
        /// Every property below follows this pattern. The getter reads straight through, and the
        /// setter compares with the current value first, so assigning the same value again neither
        /// writes nor raises PostPropertySet. String comparison with != is ordinal and
        /// case-sensitive, so changing "abc" to "ABC" counts as a change.
        /// </summary>
        public Sage.Zenvato.DataTypes.AuthorizationResult Access
        {
            get
            {
                return MyEntity.Access;
            }
            set
            {
                try
                {
                    if (Access != value)
                    {
                        MyEntity.Access = value;
                        PostPropertySet("Access", value);
                    }
                }
                catch (Exception E)
                 {
                    // Any exception from the wrapped entity or from PostPropertySet is rethrown in
                    // translated form. If PostPropertySet is what threw, the new value has already
                    // been written to the wrapped entity.
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// One of the nine fields the static ComputeChecksumKey overload copies from credentials
        /// (ApplicationChecksum).
        /// </summary>
        public string ApplicationChecksum
        {
            get
            {
                return MyEntity.ApplicationChecksum;
            }
            set
            {
                try
                {
                    if (ApplicationChecksum != value)
                    {
                        MyEntity.ApplicationChecksum = value;
                        PostPropertySet("ApplicationChecksum", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Copied from ApplicationCertificateHash by ComputeChecksumKey. It is also one of the five
        /// fields used in the signed-record fallback lookup.
        /// </summary>
        public string CertificateHash
        {
            get
            {
                return MyEntity.CertificateHash;
            }
            set
            {
                try
                {
                    if (CertificateHash != value)
                    {
                        MyEntity.CertificateHash = value;
                        PostPropertySet("CertificateHash", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Setting this stores the value as given. The static ComputeChecksumKey overload returns a
        /// key but does not assign it here, so callers that want the stored key updated must set it
        /// themselves.
        /// </summary>
        public string ChecksumKey
        {
            get
            {
                return MyEntity.ChecksumKey;
            }
            set
            {
                try
                {
                    if (ChecksumKey != value)
                    {
                        MyEntity.ChecksumKey = value;
                        PostPropertySet("ChecksumKey", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// An int, so the change check compares numbers. The static ComputeChecksumKey overload
        /// never assigns it.
        /// </summary>
        public int DEKId
        {
            get
            {
                return MyEntity.DEKId;
            }
            set
            {
                try
                {
                    if (DEKId != value)
                    {
                        MyEntity.DEKId = value;
                        PostPropertySet("DEKId", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Filled from credentials.ApplicationName by ComputeChecksumKey, and used as the name
        /// match in the signed-record fallback lookup.
        /// </summary>
        public string Name
        {
            get
            {
                return MyEntity.Name;
            }
            set
            {
                try
                {
                    if (Name != value)
                    {
                        MyEntity.Name = value;
                        PostPropertySet("Name", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        public string ProductName
        {
            get
            {
                return MyEntity.ProductName;
            }
            set
            {
                try
                {
                    if (ProductName != value)
                    {
                        MyEntity.ProductName = value;
                        PostPropertySet("ProductName", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Filled from credentials.PublisherName by ComputeChecksumKey.
        /// </summary>
        public string Publisher
        {
            get
            {
                return MyEntity.Publisher;
            }
            set
            {
                try
                {
                    if (Publisher != value)
                    {
                        MyEntity.Publisher = value;
                        PostPropertySet("Publisher", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Filled from credentials.ApplicationSigningAuthority, and one of the five fallback-lookup
        /// fields.
        /// </summary>
        public string SigningAuthority
        {
            get
            {
                return MyEntity.SigningAuthority;
            }
            set
            {
                try
                {
                    if (SigningAuthority != value)
                    {
                        MyEntity.SigningAuthority = value;
                        PostPropertySet("SigningAuthority", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }

        /// <summary>
        /// Copied from credentials by ComputeChecksumKey, but not passed to the signed-record
        /// fallback lookup.
        /// </summary>
        public string SupplementalChecksum
        {
            get
            {
                return MyEntity.SupplementalChecksum;
            }
            set
            {
                try
                {
                    if (SupplementalChecksum != value)
                    {
                        MyEntity.SupplementalChecksum = value;
                        PostPropertySet("SupplementalChecksum", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        public string SupplementalDescription
        {
            get
            {
                return MyEntity.SupplementalDescription;
            }
            set
            {
                try
                {
                    if (SupplementalDescription != value)
                    {
                        MyEntity.SupplementalDescription = value;
                        PostPropertySet("SupplementalDescription", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Not among the fields assigned by the static ComputeChecksumKey overload, so it keeps its
        /// existing value there.
        /// </summary>
        public string UserName
        {
            get
            {
                return MyEntity.UserName;
            }
            set
            {
                try
                {
                    if (UserName != value)
                    {
                        MyEntity.UserName = value;
                        PostPropertySet("UserName", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Like UserName, this is left untouched when ComputeChecksumKey copies credential fields
        /// onto an existing entity.
        /// </summary>
        public string ValidationCheck
        {
            get
            {
                return MyEntity.ValidationCheck;
            }
            set
            {
                try
                {
                    if (ValidationCheck != value)
                    {
                        MyEntity.ValidationCheck = value;
                        PostPropertySet("ValidationCheck", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Filled from credentials.ApplicationVersion by ComputeChecksumKey. It is not passed to
        /// the fallback lookup, so a signed record can match across versions of the same
        /// application.
        /// </summary>
        public string Version
        {
            get
            {
                return MyEntity.Version;
            }
            set
            {
                try
                {
                    if (Version != value)
                    {
                        MyEntity.Version = value;
                        PostPropertySet("Version", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }
        #endregion

        #region property query support methods
        //Map from domain property references to BLL properties
        internal static string MapAPIApplicationAccessPropertyPath(string propertyPath)
        {
            // Converts a domain property path to the lower-level property name. Key becomes
            // RecordNumber, and every other listed property keeps its own name, so "Version" maps
            // to "Version". Unlisted names fall to the base mapping.
            string propertyMapping = string.Empty;

            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                case "Key":
                    propertyMapping = "RecordNumber";
                    break;

                case "Access":
                    propertyMapping = "Access";
                    break;

                case "ApplicationChecksum":
                    propertyMapping = "ApplicationChecksum";
                    break;

                case "CertificateHash":
                    propertyMapping = "CertificateHash";
                    break;

                case "ChecksumKey":
                    propertyMapping = "ChecksumKey";
                    break;

                case "DEKId":
                    propertyMapping = "DEKId";
                    break;

                case "Name":
                    propertyMapping = "Name";
                    break;

                case "ProductName":
                    propertyMapping = "ProductName";
                    break;

                case "Publisher":
                    propertyMapping = "Publisher";
                    break;

                case "SigningAuthority":
                    propertyMapping = "SigningAuthority";
                    break;

                case "SupplementalChecksum":
                    propertyMapping = "SupplementalChecksum";
                    break;

                case "SupplementalDescription":
                    propertyMapping = "SupplementalDescription";
                    break;

                case "UserName":
                    propertyMapping = "UserName";
                    break;

                case "ValidationCheck":
                    propertyMapping = "ValidationCheck";
                    break;

                case "Version":
                    propertyMapping = "Version";
                    break;

                // The full propertyPath, not the extracted property name, is handed to the base
                // mapping.
                default: //check the inherited structure
                    propertyMapping = MapBaseDomainEntityPropertyPath(propertyPath); break;
	        }

            return (propertyMapping);
        }


        //Transform domain property values to their respective lower order compatible types
        internal static object TransformAPIApplicationAccessPropertyValue(string propertyPath, object value)
        {
            // Starts from the value as given. Only Key is converted here, and every other property
            // name is passed to the base transform rather than returned unchanged by this method.
            object valueMapping = value;
            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                case "Key": //requires special handling
                    // A Key filter must be given an EntityReference<APIApplicationAccess>. Passing
                    // a raw int such as 42 throws ArgumentException instead of being accepted as a
                    // record number.
                    if (value is EntityReference<APIApplicationAccess>)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> KeyStruct = ((EntityReference<APIApplicationAccess>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

                        // When the reference yields no KeyInfo<int>, valueMapping stays the
                        // original EntityReference object.
                        if (null != KeyStruct)
                        {
                            valueMapping = KeyStruct.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;

                default:
                    valueMapping = TransformBaseDomainEntityPropertyValue(propertyPath, value); break;
            }

            return (valueMapping);
        }


        //Translate filter expressions for eligible properties on this domain entity type
        internal static FilterExpression TranslateAPIApplicationAccessPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Key and all fourteen listed properties pass the filter expression through unchanged,
            // because each maps to a wrapped property of the same meaning. Any other name is left
            // for the base class to translate or reject.
            FilterExpression filterExpr = null;

            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                case "Key":
                    filterExpr = propExpr;
                    break;

                case "Access":
                case "ApplicationChecksum":
                case "CertificateHash":
                case "ChecksumKey":
                case "DEKId":
                case "Name":
                case "ProductName":
                case "Publisher":
                case "SigningAuthority":
                case "SupplementalChecksum":
                case "SupplementalDescription":
                case "UserName":
                case "ValidationCheck":
                case "Version":
                    filterExpr = propExpr;
                    break;

                default: //check the inherited structure
                    filterExpr = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath); break;
	        }

            return (filterExpr);
        }


        //This routine translates a sort expression in a domain/api-centric sense and
        //transforms it into a lower-level-compatible sorter.
        //
        //The domainPropertyPath is used to identify the property in question in a manner that's consistent with the objects
        //exposed by the API, and the bllPropertyPath is used to map that understanding into one that the lower level framework
        //bridge expects.
        internal static SortExpression TranslateAPIApplicationAccessSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // domainPropertyPath only selects the case; the sort itself is built on
            // bllPropertyPath as given. For Key that means the caller's lower-level name, such as
            // the RecordNumber produced by the mapping method, decides the ordering.
            SortExpression sortExpression = null;

            string property = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (property)
            {
                case "Key":
                    sortExpression = ((isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath));
                    break;

                case "Access":
                case "ApplicationChecksum":
                case "CertificateHash":
                case "ChecksumKey":
                case "DEKId":
                case "Name":
                case "ProductName":
                case "Publisher":
                case "SigningAuthority":
                case "SupplementalChecksum":
                case "SupplementalDescription":
                case "UserName":
                case "ValidationCheck":
                case "Version":
                    sortExpression = ((isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath));
                    break;

                default: //check the inherited structure
                    sortExpression = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }

            return (sortExpression);
        }


        //Extends the base entity mapping function to give the property path
        //an opportunity to be corrected/validated semantically prir to being
        //used to map between the API object model and the wrapped entity object
        //model.
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string property = string.Empty;

            // Looks the wrapped name up among the dictionary keys. Because every key equals its
            // value here, a hit returns the same name. A miss sets property to null through the
            // out argument before the base call replaces it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
            {
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return (property);
        }


        //Method to determing whether a property identified by the supplied property name
        //is available for this domain entity.
        //
        //This method should be used in concert with the IEntityPropertyQuerySupport interface's
        //GetSupportedSortingProperties and GetSupportedCollectionProperties methods.
        internal static bool DoesAPIApplicationAccessPropertyExist(string propertyName)
        {
            // ContainsValue scans the wrapped-name side of the dictionary. Key is not an entry
            // there, so whether "Key" counts as existing depends entirely on
            // DoesBaseDomainEntityPropertyExist.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesBaseDomainEntityPropertyExist(propertyName));
        }


        //Dictionary that maps an API-centric domain entity member to a wrapped-entity "understood" property path
        //
        //Note: that the transform only really applies to references to other BO's (i.e. non-scalar type properties). In the case where properties are
        //aliased within the wrapped entity, the concept of unaliasing needs to be accounted for.
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            { "Access", "Access" },
            { "ApplicationChecksum", "ApplicationChecksum" },
            { "CertificateHash", "CertificateHash" },
            { "ChecksumKey", "ChecksumKey" },
            { "DEKId", "DEKId" },
            { "Name", "Name" },
            { "ProductName", "ProductName" },
            { "Publisher", "Publisher" },
            { "SigningAuthority", "SigningAuthority" },
            { "SupplementalChecksum", "SupplementalChecksum" },
            { "SupplementalDescription", "SupplementalDescription" },
            { "UserName", "UserName" },
            { "ValidationCheck", "ValidationCheck" },
            { "Version", "Version" }
        };
        #endregion
    }
}
