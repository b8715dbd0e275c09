using System.Xml.Serialization;

namespace PelvoVia
{
    /// <summary>
    /// The engine's products document (PvGetProductsInfo) as LicenseChecker reads it:
    /// &lt;products&gt;&lt;product&gt;&lt;licenses&gt;&lt;license&gt;&lt;productCode/&gt;&lt;timeStamp/&gt;...
    /// Elements the checker doesn't read are skipped by the serializer.
    /// </summary>
    [XmlRoot("products")]
    public class products
    {
        [XmlElement("product")]
        public productsProduct[] Items;
    }

    public class productsProduct
    {
        [XmlArray("licenses")]
        [XmlArrayItem("license", IsNullable = false)]
        public productsProductLicense[] licenses;
    }

    public class productsProductLicense
    {
        public string productCode;
        public string timeStamp;
    }
}
