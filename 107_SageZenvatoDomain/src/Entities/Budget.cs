using System;
using System.Linq;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// A budget holds amounts per account for each accounting period.
    /// This wrapper class exists in order to surface these entities through the API.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Budget))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.BudgetFactory))]
    public class Budget : BaseDomainEntity
    {
        /// <summary>
        /// Returns the budget amount for one account in every accounting period from the period
        /// holding fromDate through the period holding toDate, one entry per period with that
        /// period's own start and end dates. For example, with periods 1 to 12, a fromDate in
        /// period 3 and a toDate in period 5 give three entries: 3, 4 and 5. Each entry spans the
        /// whole period, even when fromDate or toDate falls partway through it.
        /// </summary>
        public DateRangeAndAmountList Amounts(EntityReference accountReference, DateTime fromDate, DateTime toDate)
        {
            DateRangeAndAmountList d = new DateRangeAndAmountList();

            // A reversed range returns null rather than an empty list, so callers must check for
            // null as well as for no entries.
            if (fromDate > toDate)
            {
                return null;
            }

            uint fromPeriod = GLPeriods.Instance.GetPeriodForDate(fromDate);
            uint toPeriod = GLPeriods.Instance.GetPeriodForDate(toDate);

            List<uint> periodList = GLPeriods.Instance.PeriodNumbers;

            // A period number of 0 is treated as "the date lies in no period". A fromDate outside
            // the period table starts the range at the first listed period, and a toDate outside
            // it ends the range at the last listed period. For example, a fromDate earlier than
            // every period with a toDate in period 2 yields periods 1 and 2.
            if (fromPeriod == 0)
            {
                fromPeriod = periodList[0];
            }
            if (toPeriod == 0)
            {
                toPeriod = periodList[periodList.Count - 1];
            }

            if ((fromPeriod != 0) && ( toPeriod != 0))
            {
                // The early break below relies on PeriodNumbers being in ascending order. Once a
                // period past toPeriod is seen, no later entry is taken, so a list out of order
                // would lose periods.
                foreach (uint
                    periodNumber in periodList)
                {
                    if (periodNumber >= fromPeriod)
                    {
                        if (periodNumber <= toPeriod)
                        {
                            // The detail amount is read by the account's Guid, so accountReference
                            // must be non-null and carry a Guid. It is cast to decimal so every
                            // entry uses the same numeric type as DateRangeAndAmount.Value.
                            DateRangeAndAmount items = new DateRangeAndAmount
                            { Value = (decimal)MyEntity.GetDetailAmount(accountReference.Guid, periodNumber), Start = GLPeriods.Instance.GetFromDateForPeriod(periodNumber), End = GLPeriods.Instance.GetToDateForPeriod(periodNumber) };
                            d.Add(items);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return d;
        }

        #region standard domain boilerplate
        internal Budget(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Budget zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        //Type safe key property accessor for Budget
        public new EntityReference<Budget> Key { get { return ((EntityReference<Budget>)KeyAsBaseType); } }
        //Construct type safe key reference for Budget
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return (EntityReference.Create<Budget>(WrappedEntity.GetKeys()));
        }

        //Specific domain entity type for wrapped entity
        internal Sage.Zenvato.BusinessLogic.Budget MyEntity
        {
            get { return ((Sage.Zenvato.BusinessLogic.Budget)WrappedEntity); }
        }
        #endregion

        #region domain property definitions
        /// <summary>
        /// Like every setter here, it writes and posts a change only when the value differs, and
        /// translates failures into domain exceptions.
        /// </summary>
        public string Description
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    if (Description != value)
                    {
                        MyEntity.Description = value;
                        PostPropertySet("Description", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        /// <summary>
        /// Guid is both a settable property and the record's key, since Key maps to Guid. Changing
        /// it changes what filters on Key will match.
        /// </summary>
        public System.Guid Guid
        {
            get
            {
                return MyEntity.Guid;
            }
            set
            {
                try
                {
                    if (Guid != value)
                    {
                        MyEntity.Guid = value;
                        PostPropertySet("Guid", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        public string ID
        {
            get
            {
                return MyEntity.ID;
            }
            set
            {
                try
                {
                    if (ID != value)
                    {
                        MyEntity.ID = value;
                        PostPropertySet("ID", value);
                    }
                }
                catch (Exception E)
                 {
                    throw(ExceptionTranslator.TranslateDomainException(this, E));
                 }
            }
        }


        public string Note
        {
            get
            {
                return MyEntity.Note;
            }
            set
            {
                try
                {
                    if (Note != value)
                    {
                        MyEntity.Note = value;
                        PostPropertySet("Note", value);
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
        internal static string MapBudgetPropertyPath(string propertyPath)
        {
            string propertyMapping = string.Empty;

            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                case "Key":
                    // Budget records are keyed by Guid, so Key and Guid map to the same
                    // business-layer column. Filtering on either reaches the same field.
                    propertyMapping = "Guid";
                    break;

                case "Description":
                    propertyMapping = "Description";
                    break;

                case "Guid":
                    propertyMapping = "Guid";
                    break;

                case "ID":
                    propertyMapping = "ID";
                    break;

                case "Note":
                    propertyMapping = "Note";
                    break;

                default: //check the inherited structure
                    propertyMapping = MapBaseDomainEntityPropertyPath(propertyPath); break;
	        }

            return (propertyMapping);
        }


        //Transform domain property values to their respective lower order compatible types
        internal static object TransformBudgetPropertyValue(string propertyPath, object value)
        {
            object valueMapping = value;
            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                // Key filters must be an EntityReference to Budget. Its KeyInfo<Guid> supplies the
                // Guid compared against the stored column, and any other value type raises an
                // ArgumentException.
                case "Key": //requires special handling
                    if (value is EntityReference<Budget>)
                    {
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid> KeyStruct = ((EntityReference<Budget>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>>();

                        // When no KeyInfo<Guid> is present, the reference itself is passed on
                        // unchanged.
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
        internal static FilterExpression TranslateBudgetPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression filterExpr = null;

            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                // Key and the four own properties pass their filter through unchanged. Everything
                // else is handed to the base entity.
                case "Key":
                    filterExpr = propExpr;
                    break;

                case "Description":
                case "Guid":
                case "ID":
                case "Note":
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
        internal static SortExpression TranslateBudgetSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;

            string property = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (property)
            {
                // Key and the own properties sort directly on bllPropertyPath. Unlisted names
                // defer to the base entity's sorter.
                case "Key":
                    sortExpression = ((isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath));
                    break;

                case "Description":
                case "Guid":
                case "ID":
                case "Note":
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

            // Lookup is by the domain name. Every entry maps a name to itself, so this agrees with
            // the value-based check in DoesBudgetPropertyExist.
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
        internal static bool DoesBudgetPropertyExist(string propertyName)
        {
            // True when the name is one of this entity's wrapped properties or is known to the
            // base entity.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesBaseDomainEntityPropertyExist(propertyName));
        }


        //Dictionary that maps an API-centric domain entity member to a wrapped-entity "understood" property path
        //
        //Note: that the transform only really applies to references to other BO's (i.e. non-scalar type properties). In the case where properties are
        //aliased within the wrapped entity, the concept of unaliasing needs to be accounted for.
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            { "Description", "Description" },
            { "Guid", "Guid" },
            { "ID", "ID" },
            { "Note", "Note" }
        };
        #endregion
    }
}
