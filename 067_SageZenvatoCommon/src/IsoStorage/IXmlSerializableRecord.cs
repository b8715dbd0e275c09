namespace Sage.Zenvato.Common.IsoStorage
{
    /// <summary>
    /// A settings record that IsoXmlFile reads and writes whole with XmlSerializer.
    /// </summary>
    public interface IXmlSerializableRecord
    {
    }
}
