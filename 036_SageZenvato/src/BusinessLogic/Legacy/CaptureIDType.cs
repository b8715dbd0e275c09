namespace Sage.Zenvato.BusinessLogic.Legacy
{
    /// <summary>The kinds of record whose ID the change-ID (or copy) dialog captures.</summary>
    public enum CaptureIDType
    {
        None,
        Customer,
        Copy_Customer,
        Job,
        WIP_Phase,
        WIP_Cost_Code,
        Employee,
        Vendor,
        Copy_Vendor,
        Account,
    }
}
