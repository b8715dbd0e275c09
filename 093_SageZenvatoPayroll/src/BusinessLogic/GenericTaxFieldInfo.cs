/*
 * A plain property bag for one generic tax field, holding its W2 slot, formula, company flag,
 * Bratalin settings, report layout, government type and tracking status. No logic in this class
 * reads or checks these values.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Describes a generic tax field.
	/// </summary>
	public class GenericTaxFieldInfo
	{
	#region *** Properties ***
        public bool FieldUsed { get; set; }
        public int GenericIndex { get; set; }
        public DataTypes.W2BoxIndex W2Index { get; set; }
        public string FieldName { get; set; }
        public string Formula{ get; set; }
        public bool CompanyTax{ get; set; }
        public int RelatedFieldIndex { get; set; }

        public string BratalinPassthrough{ get; set; }
        public string BratalinCategory{ get; set; }
        public string BratalinTTNumber{ get; set; }
        public string BratalinAUFType{ get; set; }
        public bool BratalinRecalculateAmount{ get; set; }
        public bool BratalinReverseSign { get; set; }
        public TaxLiabilityReportSection ReportCategory{ get; set; }
        public bool ReportRecalculateTotal{ get; set; }
        public string ReportDescription{ get; set; }
        public string ReportCombinedDescription{ get; set; }
        public GovernmentType Government{ get; set; }
        public string AdjustedGrossComponents{ get; set; }
        public bool AutoCreate{ get; set; }
        public bool CalculateableCheckBox{ get; set; }
        public decimal DefaultAmount{ get; set; }
		
        public bool Memo{ get; set; }
        public bool RunningBalance { get; set; }

        public DataTypes.PRStatusTracking TrackingStatus { get; set; }
	#endregion
	#region *** Constructors ***
		
        /// <summary>
        /// The constructor sets nothing, so each property starts at its type default until a caller
        /// fills it: false for flags, 0 for numbers, null for strings and the zero value of each
        /// enum.
        /// </summary>
        public GenericTaxFieldInfo()
		{

		}

	#endregion
	}
}
