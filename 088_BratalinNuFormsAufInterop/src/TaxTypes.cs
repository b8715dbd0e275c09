/*
 * Holds the tax type table that the exporters query through the static Instance. A static
 * constructor creates one empty list whose constructor stores itself in Instance, so Instance is
 * set before first use but stays empty until InitLoadSqlItems fills it. Loading reads a
 * year-specific SQLite table and then appends a fixed CASDI entry. An XML file loader can fill the
 * same list from element attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Xml.Linq;

namespace Bratalin.NuForms.AufInterop
{
    #region TaxTypes

    /// <summary>
    /// One row of the tax table; neither loader sets IsUserDefined, so it stays false.
    /// </summary>
    public class TaxTypeItem
    {
        #region Properties (7) 

        /// <summary>
        /// The exporter treats code 2000 as the user-defined locality type, and the SQL loader adds
        /// 9999 for CASDI.
        /// </summary>
        public int TaxTypeCode
        {
            get; set;
        }

        /// <summary>
        /// The exporters compare this against "State" and "Local".
        /// </summary>
        public string Category
        {
            get; set;
        }

        public string SubCategory
        {
            get; set;
        }

        public string State
        {
            get; set;
        }

        public string Name
        {
            get; set;
        }

        public string W2Name
        {
            get; set;
        }

        public bool IsUserDefined
        {
            get; set;
        }

        #endregion Properties 

        #region Public Methods (1) 

        /// <summary>
        /// Makes an item display as its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion Public Methods 
    }

    /// <summary>
    /// This layer intercedes any reads to the TaxTypes on the SDE
    /// </summary>
    public class TaxTypes : List<TaxTypeItem>
    {
        #region Properties (1) 

        /// <summary>
        /// Each new TaxTypes replaces Instance, because the public constructor assigns it.
        /// </summary>
        public static TaxTypes Instance
        {
            get;
            set;
        }

        #endregion Properties 

        #region Public Methods (2) 

        /// <summary>
        /// Must run before the exporters look up tax types; it replaces whatever Instance held
        /// before.
        /// </summary>
        public static void InitLoadSqlItems(string FilingYear)
        {
            Instance._loadSqlItems(FilingYear);
            Console.WriteLine("DONE WITH _loadSqlItems");
        }

        #endregion Public Methods 

        #region Constructors (2) 

        static TaxTypes()
        {
            new TaxTypes();
        }

        public TaxTypes()
        {
            Instance = this;

        }

        #endregion Constructors 

        #region Private Methods (2) 

        private void _loadFileItems()
        {
            // Clearing first makes a reload replace the list rather than append to it.
            Clear();
            string filePath = System.AppDomain.CurrentDomain.BaseDirectory + "TaxTable.xml";

            // An element at any depth qualifies if it has a non-empty taxType. A missing active
            // attribute reads as "", so the element counts as active. A non-numeric taxType makes
            // Convert.ToInt32 throw.
            AddRange(XDocument.Load(filePath).Root.Descendants()
                .Where(e => e.GetAttribute("taxType").Length > 0 && e.GetAttribute("active") != "false")
                .Select(e => new TaxTypeItem
                {
                    Category = e.GetAttribute("category"),
                    Name = e.GetAttribute("name"),
                    State = e.GetAttribute("state"),
                    SubCategory = e.GetAttribute("subcategory"),
                    W2Name = e.GetAttribute("w2Name"),
                    TaxTypeCode = Convert.ToInt32(e.GetAttribute("taxType"))
                }));
        }

        private void _loadSqlItems(string TheFilingYear)
        {
            string configInfo = "YOUR_CIPHER_LICENSE";
            Clear();
            string currentPath = System.AppDomain.CurrentDomain.BaseDirectory + "BratalinData.asd;Password=YOUR_DB_PASSWORD;SetDefaults=false;";

            var db = new SQLiteConnection(String.Format("Data Source={0}", currentPath));
            db.Open();
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = String.Format("PRAGMA cipher_license = '{0}';", configInfo);
                cmd.ExecuteScalar();
                cmd.CommandText = "PRAGMA cipher_migrate;";
                cmd.ExecuteScalar();
            }
            using (db)
            {
                // Only the digits of the year are kept, e.g. "TY2010" gives TaxTable2010 and null
                // gives TaxTable.
                var TheTable = "TaxTable" + new string((TheFilingYear ?? "").Where(char.IsDigit).ToArray());
                //Selects the applicable Tax Table
                StringBuilder sbrdr = new StringBuilder();
                sbrdr.Append("SELECT category, name, state, subcategory, w2Name, taxType FROM " + TheTable + " AS tt");
                // Leaves out rows whose taxType is empty or "0", inactive rows, and codes marked
                // 'I' in IgnoreConvert.
                sbrdr.Append("  WHERE(tt.taxType != '' AND tt.taxType != '0' AND tt.active != 0)");
                sbrdr.Append(" AND NOT EXISTS(SELECT Taxtype FROM IgnoreConvert AS ic WHERE tt.taxType = ic.Taxtype AND ic.IgnoreOrConvert = 'I')");
                using (var cmd1 = new SQLiteCommand(sbrdr.ToString(), db))
                {
                    using (var rdr = cmd1.ExecuteReader())
                    {
                        while (rdr.Read())
                        {

                            // Slashes in W2Name become dashes, e.g. "A/B" becomes "A-B"; a
                            // non-numeric taxType makes Convert.ToInt32 throw.
                            var tti = new TaxTypeItem
                            {
                                Category = rdr.GetValue(0).ToString(),
                                Name = rdr.GetValue(1).ToString(),
                                State = rdr.GetValue(2).ToString(),
                                SubCategory = rdr.GetValue(3).ToString(),
                                W2Name = rdr.GetValue(4).ToString().Replace('/', '-'),
                                TaxTypeCode = Convert.ToInt32(rdr.GetValue(5).ToString())
                            };
                            Add(tti);
                        }
                    }
                    // This entry is appended after all query rows with Category Local and State
                    // CA, so a local item coded CASDI in CA matches it; the exporter maps its
                    // SubCategory to locality code "F".
                    TaxTypeItem CASDI = new TaxTypeItem
                    {
                        Category = "Local",
                        Name = "State Disability Insurance",
                        State = "CA",
                        SubCategory = "DisabilityInsuranceEmployee",
                        W2Name = "CASDI",
                        TaxTypeCode = 9999
                    };
                    Add(CASDI);
                }
            }
        }

        #endregion Private Methods 
    }

    #endregion

    internal static class XElementExtensions
    {
        #region Public Methods (1) 

        /// <summary>
        /// Returns "" for a missing attribute, so callers can compare and measure length without
        /// null checks.
        /// </summary>
        public static string GetAttribute(this XElement element, string attrName)
        {
            if (element.Attribute(attrName) == null)
                return "";

            return element.Attribute(attrName).Value;
        }

        #endregion Public Methods 
    }
}
