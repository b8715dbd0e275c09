namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sage.Zenvato.Domain.Entities;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;


    using LegacyBizLogic = Sage.Zenvato.BusinessLogic;
    using LegacyDataAccess = Sage.Zenvato.DataAccess;

    /// <summary>
    /// This class represents a factory that creates instances of GeneralJournalEntryDetails
    /// in the Domain model.
    /// </summary>
    public class GeneralJournalEntryDetailFactory : EntityFactoryBase<GeneralJournalEntryDetail>, ISupportsFilters
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owningContext">The company context that owns
        /// this factory instance.</param>
        internal GeneralJournalEntryDetailFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new GeneralJournalEntryDetail
        /// </summary>
        /// <returns>A new GeneralJournalEntryDetail</returns>
        public override GeneralJournalEntryDetail Create()
        {
            this.AssertOpenCompany();

            // The wrapped record is a legacy GJEntryDetail; this domain type adds defaults and
            // filter mapping on top of it.
            LegacyBizLogic.GJEntryDetail wrappedDetail = 
                this.MyCompany.WrappedContext.Factories.GJEntryDetailFactory.Create();

            GeneralJournalEntryDetail newDetail = new GeneralJournalEntryDetail(this.MyCompany, wrappedDetail);
            // InitializeEntity runs before LoadDefaults so the defaults act on an entity that is
            // already initialized.
            this.InitializeEntity(newDetail);
            newDetail.LoadDefaults();

            return newDetail;
        }

        /// <summary>
        /// Creates the specified initializing data.
        /// </summary>
        /// <param name="initializingData">The initializing data.</param>
        public override GeneralJournalEntryDetail Create(object initializingData)
        {
            this.AssertOpenCompany();

            // A wrapped GJEntryDetail is wrapped without defaults; any other argument, including
            // null, falls back to a new default line.
            if (initializingData is LegacyBizLogic.GJEntryDetail)
            {
                LegacyBizLogic.GJEntryDetail bllDetail =
                    (LegacyBizLogic.GJEntryDetail)initializingData;

                return new GeneralJournalEntryDetail(this.MyCompany, bllDetail);
            }
            else
            {
                return this.Create();
            }
        }

        #endregion

        #region ISupportsFilters Members

        /// <summary>
        /// Gets the wrapped name of a domain entity property. This
        /// name will be used to construct query filters in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the entity property in the
        /// domain entity to be queried.</param>
        /// <returns>The corresponding name of the property
        /// in the wrapped BLL entity to use to run the query.</returns>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            string current = GetElementFromPropertyPath(propertyPath, false);
            // Maps only the final element of the path, through the entity's static name table.
            string mapped = GeneralJournalEntryDetail.MapGeneralJournalEntryDetailPropertyPath(current);
            return mapped;
        }

        /// <summary>
        /// Transforms the supplied property value into a form that
        /// can be used to construct a query filter in the wrapped
        /// data access layer.
        /// </summary>
        /// <param name="propertyPath">The name of the DomainEntity property
        /// being queried.</param>
        /// <param name="value">The property value to transform.</param>
        /// <returns>The transformed property value</returns>
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return GeneralJournalEntryDetail.TransformGeneralJournalEntryDetailPropertyValue(
                GetElementFromPropertyPath(propertyPath, false),
                value);
        }

        /// <summary>
        /// Converts a domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// into a wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// </summary>
        /// <param name="domainSort">The domain entity <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/>
        /// to translate.</param>
        /// <returns>The wrapped data access layer <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression"/></returns>
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // The sorter receives both the domain and the wrapped property names and uses the
            // domain name to choose the translation.
            string wrappedPropName = GeneralJournalEntryDetail.MapGeneralJournalEntryDetailPropertyPath(propName);
            bool isAscending = domainSort.IsAscending;

            return GeneralJournalEntryDetail.TranslateGeneralJournalEntryDetailSorter(propName, wrappedPropName, isAscending);
        }

        /// <summary>
        /// Reconstructs a <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/> that refers to a
        /// domain entity property into a corresponding <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression"/>
        /// that refers to the wrapped BLL entity as it's based on the wrapped data access namespace.
        /// </summary>
        /// <param name="propExpr">The original <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/>
        /// that refers to a domain entity property.</param>
        /// <param name="propertyPath">The resolved path that refers to a wrapped BLL
        /// entity property</param>
        /// <returns>A new <see cref="Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression"/> that tests an equivalent
        /// property from the wrapped BLL entity.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string elementName = GetElementFromPropertyPath(propertyPath, false);
            return GeneralJournalEntryDetail.TranslateGeneralJournalEntryDetailPropertyFilterExpression(propExpr, elementName);
        }

        #endregion

        #region internal Methods

        /// <summary>
        /// Loads a BusinessObject
        /// </summary>
        /// <param name="key">An EntityReference that refers to the BusinessObject to load.</param>
        /// <returns>The entity referred to by the key.</returns>
        public override GeneralJournalEntryDetail Load(EntityReference key)
        {
            GeneralJournalEntryDetail entity = null;
            EntityReference<GeneralJournalEntryDetail> typedKey = key as EntityReference<GeneralJournalEntryDetail>;

            // Only a GeneralJournalEntryDetail-typed reference is accepted; any other reference
            // throws ArgumentException.
            if (typedKey != null)
            {
                entity = this.Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException(
                    "Load requires an EntityReference that refers to a Job.",
                    "key");
            }

            return entity;
        }

        /// <summary>
        /// Loads a GeneralJournalEntryDetail
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying GeneralJournalEntryDetail entity key.</param>
        /// <returns>The GeneralJournalEntryDetail referred to by the key.</returns>
        internal override GeneralJournalEntryDetail Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            LegacyBizLogic.GJEntryDetail bllDetail =
                this.MyCompany.WrappedContext.Factories.GJEntryDetailFactory.Create(keyInfo);
            // Going through Create(object) wraps the loaded line without defaults, then PostLoad
            // runs on it.
            GeneralJournalEntryDetail retEntity = this.Create(bllDetail);
            retEntity.PostLoad();

            return retEntity;
        }
        #endregion

        /// <summary>
        /// Returns a list of all GeneralJournalEntryDetail(s)
        /// </summary>
        /// <returns>An EntityList of GeneralJournalEntryDetail(s)</returns>
        public EntityList<GeneralJournalEntryDetail> List()
        {
            this.AssertOpenCompany();
            // Returned unfilled; the row-number filter from GetImplicitFilters limits which detail
            // rows it can hold.
            EntityList<GeneralJournalEntryDetail> list = new EntityList<GeneralJournalEntryDetail>(this.MyCompany);
            return list;
        }

        /// <summary>
        /// Gets the row number filter expression used by the various
        /// transaction detail factory types.
        /// </summary>
        /// <returns>A row number filter expression</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Detail lines share storage with other transaction detail types, so the shared
            // row-number and row-type filter, keyed by this entity's type name, keeps only general
            // journal lines.
            return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(GeneralJournalEntryDetail).Name);
        }
    }
}
