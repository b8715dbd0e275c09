using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Base for the wizard screens that map tax fields to W-2 boxes. Subclasses call Initialize in
    /// their constructor and must call base.Initialize first, because it loads m_w2Info, which
    /// their own box reads depend on.
    /// </summary>
    public abstract class AssignTaxFieldsModel : ValidatingComponent
	{
    #region *** Properties ***

        protected List<GenericTaxFieldDisplayInfo> m_genericTaxesToDisplay;
        protected DataTypes.PayrollFieldMappingScreenType m_screen;
        protected Sage.Zenvato.BusinessLogic.W2Defaults m_w2Info;

    #endregion

    #region *** Methods ***

        public AssignTaxFieldsModel(DataTypes.PayrollFieldMappingScreenType screen)
        {
            m_screen = screen;
        }

        ///<summary>
        ///Fills the form's fields with their correct value.
        ///</summary>
        ///<returns>Nothing</returns>
        public virtual void Initialize()
        {
            // Keeps a reference to the shared W-2 defaults, so Save writes into that object rather
            // than into a copy.
            m_w2Info = PayrollField.W2Defaults;

            LoadGenericTaxFields();
        }

        /// <summary>
        /// Fills the list of generic taxes for this screen with their W2 box values
        /// </summary>
        protected void LoadGenericTaxFields()
        {
            var extendedInfo = new ExtendedTaxInfo.ExtendedTaxInfoData();

            List<ExtendedTaxInfo.ExtendedTaxField> genericTaxes = extendedInfo.GetAllTaxFieldsByScreen(m_screen);

            // Every converted entry starts with Value 0, and the loop below overwrites it with the
            // stored box value.
            m_genericTaxesToDisplay = genericTaxes.ConvertAll(new System.Converter<ExtendedTaxInfo.ExtendedTaxField, GenericTaxFieldDisplayInfo>(GenericTaxFieldDisplayInfo.ToGenericTaxDisplayInfo));

            // grab the w2 values for the generic taxes
            foreach (GenericTaxFieldDisplayInfo genericTax in m_genericTaxesToDisplay)
            {
                // W2Index is used as an array index, so an index outside the W2Box array throws
                // here.
                genericTax.Value = m_w2Info.W2Box[(int)genericTax.W2Index];
            }
        }

        public List<GenericTaxFieldDisplayInfo> GetGenericTaxes()
        {
            return m_genericTaxesToDisplay;
        }

        /// <summary>
        /// Only the first entry with a matching display name is changed. An unknown name is ignored
        /// without error.
        /// </summary>
        public void UpdateGenericTaxByDisplayName(string displayName, int value)
        {
            // find the generic tax with this display name
            GenericTaxFieldDisplayInfo itemToUpdate = m_genericTaxesToDisplay.Find((delegate(GenericTaxFieldDisplayInfo GenericTax) { return GenericTax.DisplayName == displayName; }));

            if (itemToUpdate != null)
            {
                // The cast keeps only the low 16 bits, so a value of 70000 is stored as 4464 and
                // -1 becomes 65535.
                itemToUpdate.Value = (ushort)value;
            }
        }

        /// <summary>
        /// Saves the generic taxes (on the generic tax user control) to the db
        /// </summary>
        protected void SaveGenericTaxes()
        {
            // Writes the boxes back in list order, so if two entries share a W2Index, the later
            // one wins.
            foreach (GenericTaxFieldDisplayInfo genericTax in m_genericTaxesToDisplay)
            {
                m_w2Info.W2Box[(int)genericTax.W2Index] = genericTax.Value;
            }
        }

        public virtual void Save()
        {
            SaveGenericTaxes();
        }

    #endregion
    }
}
