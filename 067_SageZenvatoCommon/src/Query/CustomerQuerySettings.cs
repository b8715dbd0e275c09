using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sage.Zenvato.Common.Query
{
    /// <summary>
    /// Settings for filtering/sorting customers during BI Customer Import.
    /// </summary>
    public class CustomerQuerySettings : Sage.DALRONO.RALNONO.Framework.DataTypes.QuerySettings
    {
        /// <summary>
        /// LoadFromFile looks for this name inside a given folder; StoreToFile uses the bare name,
        /// which resolves against the process's current directory.
        /// </summary>
        private const string BI_FILTER_FILE_NAME = @"BIFilter.xml";

        /// <summary>
        /// Clear sets every string filter to empty, never null; the From and To fields pair up as
        /// ranges.
        /// </summary>
        private string m_customerIDFrom;
        private string m_customerIDTo;
        private string m_customerNameFrom;
        private string m_customerNameTo;
        private string m_customerTypeFrom;
        private string m_customerTypeTo;
        private string m_zipCode;
        private string m_salesRepIdFrom;
        private string m_salesRepIdTo;
        private string m_customValue1From;
        private string m_customValue2From;
        private string m_customValue3From;
        private string m_customValue4From;
        private string m_customValue5From;
        private string m_customValue1To;
        private string m_customValue2To;
        private string m_customValue3To;
        private string m_customValue4To;
        private string m_customValue5To;

        /// <summary>
        /// Clear leaves this and m_sortByName alone, so a new instance has a null list and false.
        /// </summary>
        private List<uint> m_deliveryFilterMasks;

        private CustomerActiveFilter m_customerActive;
        private CustomerProspectFilter m_customerProspect;
        private CustomerDeliveryMethodFilter m_deliveryMethod;
        private bool m_sortByName;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomerQuerySettings()
        {
            // XmlSerializer calls this constructor before reading, so elements absent from the
            // file keep these defaults.
            Clear();
        }

        /// <summary>
        /// Customer ID From
        /// </summary>
        public string CustomerIDFrom
        {
            // Public property names are the XML element names in the filter file, so renaming one
            // makes existing files silently lose that value.
            get { return m_customerIDFrom; }
            set { m_customerIDFrom = value;}
        }

        /// <summary>
        /// Customer ID To
        /// </summary>
        public string CustomerIDTo
        {
            get { return m_customerIDTo; }
            set { m_customerIDTo = value;}
        }

        /// <summary>
        /// Name From
        /// </summary>
        public string CustomerNameFrom
        {
            get { return m_customerNameFrom; }
            set { m_customerNameFrom = value; }
        }

        /// <summary>
        /// Name To
        /// </summary>
        public string CustomerNameTo
        {
            get { return m_customerNameTo; }
            set { m_customerNameTo = value; }
        }

        /// <summary>
        /// Customer Type From
        /// </summary>
        public string CustomerTypeFrom
        {
            get { return m_customerTypeFrom; }
            set { m_customerTypeFrom = value; }
        }

        /// <summary>
        /// Customer Type To
        /// </summary>
        public string CustomerTypeTo
        {
            get { return m_customerTypeTo; }
            set { m_customerTypeTo = value; }
        }

        /// <summary>
        /// Salesrep ID From
        /// </summary>
        public string SalesRepIdFrom
        {
            get { return m_salesRepIdFrom; }
            set { m_salesRepIdFrom = value;}
        }

        /// <summary>
        /// Salesrep ID To
        /// </summary>
        public string SalesRepIdTo
        {
            get { return m_salesRepIdTo; }
            set { m_salesRepIdTo = value; }
        }

        /// <summary>
        /// Customer Active Filter
        /// </summary>
        public CustomerActiveFilter CustomerActive
        {
            get { return m_customerActive; }
            set { m_customerActive = value; }
        }

        /// <summary>
        /// Customer Prospect Filter
        /// </summary>
        public CustomerProspectFilter CustomerProspect
        {
            get { return m_customerProspect; }
            set { m_customerProspect = value; }
        }

        /// <summary>
        /// Zipcode
        /// </summary>
        public string ZipCode
        {
            get { return m_zipCode; }
            set { m_zipCode = value; }
        }

        /// <summary>
        /// Custom Value 1 From
        /// </summary>
        public string CustomValue1From
        {
            get { return m_customValue1From; }
            set { m_customValue1From = value; }
        }

        /// <summary>
        /// Custom Value 1 To
        /// </summary>
        public string CustomValue1To
        {
            get { return m_customValue1To; }
            set { m_customValue1To = value; }
        }

        /// <summary>
        /// Custom Value 2 From
        /// </summary>
        public string CustomValue2From
        {
            get { return m_customValue2From; }
            set { m_customValue2From = value; }
        }

        /// <summary>
        /// Custom Value 2 To
        /// </summary>
        public string CustomValue2To
        {
            get { return m_customValue2To; }
            set { m_customValue2To = value; }
        }

        /// <summary>
        /// Custom Value 3 From
        /// </summary>
        public string CustomValue3From
        {
            get { return m_customValue3From; }
            set { m_customValue3From = value; }
        }

        /// <summary>
        /// Custom Value 3 To
        /// </summary>
        public string CustomValue3To
        {
            get { return m_customValue3To; }
            set { m_customValue3To = value; }
        }

        /// <summary>
        /// Custom Value 4 From
        /// </summary>
        public string CustomValue4From
        {
            get { return m_customValue4From; }
            set { m_customValue4From = value; }
        }

        /// <summary>
        /// Custom Value 4 To
        /// </summary>
        public string CustomValue4To
        {
            get { return m_customValue4To; }
            set { m_customValue4To = value; }
        }

        /// <summary>
        /// Custom Value 5 From
        /// </summary>
        public string CustomValue5From
        {
            get { return m_customValue5From; }
            set { m_customValue5From = value; }
        }

        /// <summary>
        /// Custom Value 5 To
        /// </summary>
        public string CustomValue5To
        {
            get { return m_customValue5To; }
            set { m_customValue5To = value; }
        }

        /// <summary>
        /// Customer Delivery Method
        /// </summary>
        public CustomerDeliveryMethodFilter DeliveryMethod
        {
            get { return m_deliveryMethod; }
            set { m_deliveryMethod = value; }
        }

        /// <summary>
        /// List of delivery method masks
        /// </summary>
        public List<uint> DeliveryMethodMasks
        {
            // A null list is written with no element; otherwise XmlSerializer writes each entry as
            // its own element.
            get { return m_deliveryFilterMasks; }
            set { m_deliveryFilterMasks = value;}
        }

        /// <summary>
        /// Sort by name/address
        /// </summary>
        public bool SortByName
        {
            get { return m_sortByName; }
            set { m_sortByName = value; }
        }

        /// <summary>
        /// Trys to create and return the custom CustomerQuerySettings class by reading the custom BIFilter.xml file (made by the user)
        /// </summary>
        /// <param name="BIFilterPath">The path to read the custom BIFilter.xml file.</param>
        /// <returns></returns>
        public static CustomerQuerySettings LoadFromFile(string BIFilterPath)
        {
            // A missing file is not an error: defaults come back, the same as a new instance.
            string BIFilterFileName = Path.Combine(BIFilterPath, BI_FILTER_FILE_NAME);
            if (!File.Exists(BIFilterFileName))
            {
                return new CustomerQuerySettings();
            }

            const int intReadOnlyFile = 1;
            FileAttributes attributes;
            int intIndex;

            attributes = File.GetAttributes(BIFilterFileName);
            // FileAttributes.ReadOnly is 1, so intIndex is 1 for a read-only file and 0 otherwise.
            intIndex = ((int)attributes) & intReadOnlyFile;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomerQuerySettings));
            // Read access only, so a read-only file still opens.
            Stream TextReader = File.Open(BIFilterFileName, FileMode.Open, FileAccess.Read);
            // Malformed XML makes Deserialize throw InvalidOperationException to the caller.
            CustomerQuerySettings customQuerySettings = (CustomerQuerySettings)xmlSerializer.Deserialize(TextReader);
            TextReader.Close();

            return customQuerySettings;
        }

        /// <summary>
        /// Creates an XML file using the created CustomerQuerySettings values.
        /// </summary>
        public void StoreToFile()
        {
            // If the file already exists, delete it.
            if (File.Exists(BI_FILTER_FILE_NAME))
            {
                // Try to delete the file
                File.Delete(BI_FILTER_FILE_NAME);
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomerQuerySettings));
            // CreateNew throws IOException if the file exists, which is why any old file is
            // deleted first.
            Stream TextWriter = File.Open(BI_FILTER_FILE_NAME, FileMode.CreateNew);
            // Writes every public read/write property, so the file holds the defaults as well, not
            // only the changed values.
            xmlSerializer.Serialize(TextWriter, this);
            TextWriter.Close();
        }

        /// <summary>
        ///  Clears all data in the class.
        /// </summary>
        public void Clear()
        {
            // Empty strings are written as empty elements, whereas null strings would be left out
            // of the file.
            m_customerIDFrom   = string.Empty;
            m_customerIDTo     = string.Empty;
            m_customerNameFrom = string.Empty;
            m_customerNameTo   = string.Empty;
            m_customerTypeFrom = string.Empty;
            m_customerTypeTo   = string.Empty;
            m_zipCode          = string.Empty;
            m_salesRepIdFrom   = string.Empty;
            m_salesRepIdTo     = string.Empty;
            m_customValue1From = string.Empty;
            m_customValue2From = string.Empty;
            m_customValue3From = string.Empty;
            m_customValue4From = string.Empty;
            m_customValue5From = string.Empty;
            m_customValue1To   = string.Empty;
            m_customValue2To   = string.Empty;
            m_customValue3To   = string.Empty;
            m_customValue4To   = string.Empty;
            m_customValue5To   = string.Empty;
            m_customerActive = CustomerActiveFilter.Active;          // default to only active customers
            m_customerProspect = CustomerProspectFilter.Customer;    // default to only customers
            m_deliveryMethod = CustomerDeliveryMethodFilter.PrintAndEMail;  // default to print and email
        }
    }
}
