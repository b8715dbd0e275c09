namespace Sage.Zenvato.InterOp.Managed
{
    public partial class ManagedTaxInfo
    {
        /// <summary>
        /// The version of the installed tax tables (the lowest of them), as the native side's
        /// GetLowestTaxInfoVersion writes it into a buffer of the tax table version length; 027 asks
        /// the update service for tax updates newer than it.
        /// </summary>
        public unsafe string GetTaxInfoVersion()
        {
            int length = GetTaxTableVersionLength() + 1;
            sbyte* buffer = stackalloc sbyte[length];
            buffer[0] = 0;
            Module1.GetLowestTaxInfoVersion(buffer, (ushort)length);
            buffer[length - 1] = 0;
            return new string(buffer);
        }
    }
}
