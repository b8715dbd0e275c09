namespace Sage.Zenvato.BusinessLogic
{
    public partial class DatabaseInfo
    {
        /// <summary>The product flavour code the company database is kept for.</summary>
        public string FlavorCode { get { return m_dho.FlavorCode; } }
    }
}
