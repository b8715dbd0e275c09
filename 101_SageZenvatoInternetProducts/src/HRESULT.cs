namespace Sage.Zenvato.InternetProducts
{
    /// <summary>
    /// The COM result codes that the ActiveX controls raise to script callers.
    /// </summary>
    internal enum HRESULT
    {
        E_UNEXPECTED = unchecked((int)0x8000FFFF),
        E_ACCESSDENIED = unchecked((int)0x80070005)
    }
}
