/*
 * Supplies the table of product flavors that a sales key is validated against. Each entry adds
 * four things to the base flavor code and index list: shortcut text, a serial number, a registry
 * name and a product type code. TrialConversionApp reads these extra fields by casting the table
 * back to ExtendedFlavorIndexes[] and indexing it by product code. That indexing only works while
 * the order of entries matches the product code values.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.TrialConversion
{
    /// <summary>
    /// Hands a fixed, hard-coded flavor table to whatever consumes FlavorProvider.
    /// </summary>
    class ConverterFlavorProvider : FlavorProvider
    {
        #region FlavorProvider Members

        /// <summary>
        /// Builds a new array on every call, so callers can't change each other's copy through the
        /// entries' positions.
        /// </summary>
        public FlavorIndexes[] FlavorList()
        {
            // TrialConversionApp indexes this array by the numeric value of WelvivioProductTypeCode,
            // so each entry's position must equal its product code's value. PTXA and PTXT share
            // QuantumAccountant. A lookup by product code cannot tell them apart, and a lookup by
            // flavor code finds PTXA first.
            FlavorIndexes[] flavorIndexs = new ExtendedFlavorIndexes[]
                {
                    new ExtendedFlavorIndexes("PAW",    new int[]{1},  "Sage 50 Pro Accounting 2016",                  "SERIAL_NUMBER_PAW","Zenvato Pro Accounting",                                 FlavorManager.WelvivioProductTypeCode.Pro),
                    new ExtendedFlavorIndexes("PCW",    new int[]{2},  "Sage 50 Complete Accounting 2016",             "SERIAL_NUMBER_PCW","Zenvato Complete Accounting",                            FlavorManager.WelvivioProductTypeCode.Complete),
                    new ExtendedFlavorIndexes("PFA",    new int[]{0},  "",                                             "00000-0000-0000-0000","",                                                      FlavorManager.WelvivioProductTypeCode.First),
                    new ExtendedFlavorIndexes("PPA",    new int[]{3},  "Sage 50 Premium Accounting 2016",              "SERIAL_NUMBER_PPA","Zenvato Premium Accounting",                             FlavorManager.WelvivioProductTypeCode.Premium),
                    new ExtendedFlavorIndexes("PPAM",   new int[]{8},  "Sage 50 Manufacturing Accounting 2016",        "SERIAL_NUMBER_PPAM","Zenvato Premium Accounting for Manufacturing",          FlavorManager.WelvivioProductTypeCode.Manufacturing),
                    new ExtendedFlavorIndexes("PPAD",   new int[]{7},  "Sage 50 Distribution Accounting 2016",         "SERIAL_NUMBER_PPAD","Zenvato Premium Accounting for Distribution",           FlavorManager.WelvivioProductTypeCode.Distribution),
                    new ExtendedFlavorIndexes("PPAN",   new int[]{9},  "",                                             "00000-0000-0000-0000","",                                                      FlavorManager.WelvivioProductTypeCode.ManufacturingGlobal), // Global Mfg
                    new ExtendedFlavorIndexes("PPAA",   new int[]{4},  "Zenvato Premium Accounting 2016 - Accountants' Edition","SERIAL_NUMBER_PPAA","Zenvato Premium Accounting Accountants' Edition", FlavorManager.WelvivioProductTypeCode.Care),
                    new ExtendedFlavorIndexes("PCWE",   new int[]{13}, "",                                             "00000-0000-0000-0000","",                                                      FlavorManager.WelvivioProductTypeCode.CompleteEducation),
                    new ExtendedFlavorIndexes("PPAAT",  new int[]{5},  "Sage 50 Accounting Trial 2016",                "SERIAL_NUMBER_PPAAT","Zenvato Premium Accounting Accountants' Trial Edition",FlavorManager.WelvivioProductTypeCode.CareTrial),
                    new ExtendedFlavorIndexes("PPAC",   new int[]{6},  "Sage 50 Construction Accounting 2016",         "SERIAL_NUMBER_PPAC","Zenvato Premium Accounting for Construction",           FlavorManager.WelvivioProductTypeCode.Construction),
                    new ExtendedFlavorIndexes("PTX",    new int[]{10}, "Sage 50 Quantum Accounting 2016",              "SERIAL_NUMBER_PTX","Zenvato Quantum",                                        FlavorManager.WelvivioProductTypeCode.Manex),
                    new ExtendedFlavorIndexes("PTXA",   new int[]{11}, "Sage 50 Accountant Edition 2016",              "SERIAL_NUMBER_PTXA","Zenvato Quantum Accountants' Edition",                  FlavorManager.WelvivioProductTypeCode.QuantumAccountant),
                    new ExtendedFlavorIndexes("PTXT",   new int[]{12}, "Sage 50 Quantum Accounting Trial 2016",        "SERIAL_NUMBER_PTXT","Zenvato Quantum Trial Version",                         FlavorManager.WelvivioProductTypeCode.QuantumAccountant)
                };
            // The array's runtime type is ExtendedFlavorIndexes[] even though it is returned as
            // FlavorIndexes[]. If that same array reaches TrialConversionApp, its 'as
            // ExtendedFlavorIndexes[]' cast succeeds. Storing a plain FlavorIndexes into it would
            // throw ArrayTypeMismatchException.
            return flavorIndexs;
        }

        #endregion
    }


    // Extend the Sage.DataType.FlavorIndexes class with the Product Type Codes from Welvivio coded enum values
    internal class ExtendedFlavorIndexes : Sage.Zenvato.DataTypes.FlavorIndexes
    {
        /// <summary>
        /// flavor and indexes pass to the base unchanged. The other four arguments are stored as
        /// given, so a null argument makes its property return null even though the field
        /// initializers are String.Empty.
        /// </summary>
        public ExtendedFlavorIndexes(string flavor, int[] indexes, string shortcutText, string serialNo, string regKeyName, FlavorManager.WelvivioProductTypeCode product)
            : base(flavor, indexes)
        {
            _serialNo = serialNo;
            _regKey = regKeyName;
            _productCode = product;
            _shortCutText = shortcutText;
        }

        public string ShortCutText
        {
            get { return _shortCutText; }
        }

        public string SerialNo
        {
            get { return _serialNo; }
        }

        public string RegKeyName
        {
            get { return _regKey; }
        }

        public FlavorManager.WelvivioProductTypeCode ProductCode
        {
            get { return _productCode; }
        }
        /// <summary>
        /// These initializers are overwritten by every constructor call, since the only constructor
        /// assigns all four fields.
        /// </summary>
        string _serialNo = String.Empty;
        string _regKey = String.Empty;
        string _shortCutText = String.Empty;
        FlavorManager.WelvivioProductTypeCode _productCode = FlavorManager.WelvivioProductTypeCode.None;
    }
}
