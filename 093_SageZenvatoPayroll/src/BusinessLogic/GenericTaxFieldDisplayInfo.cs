/*
 * Holds one generic tax as a display row: its display name, the W2 box slot it maps to, and that
 * slot's value.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class GenericTaxFieldDisplayInfo
    {
    #region *** Properties ***

        public string DisplayName { get; set; }
        public DataTypes.W2BoxIndex W2Index { get; set; }
        public ushort Value { get; set; }

        #endregion

    #region *** Methods ***
        /// <summary>
        /// Serves as the converter in LoadGenericTaxFields; Value starts at 0 and is filled from
        /// the W2 box afterwards.
        /// </summary>
        public static GenericTaxFieldDisplayInfo ToGenericTaxDisplayInfo(ExtendedTaxInfo.ExtendedTaxField genericTaxFieldInfo)
        {
            GenericTaxFieldDisplayInfo displayInfo = new GenericTaxFieldDisplayInfo()
            {
                DisplayName = genericTaxFieldInfo.DisplayName,
                W2Index = genericTaxFieldInfo.W2Index,
                Value = 0
            };

            return displayInfo;
        }
        #endregion
    }
}
