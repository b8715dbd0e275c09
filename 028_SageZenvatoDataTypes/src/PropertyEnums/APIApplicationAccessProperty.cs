/*
 * Indexes sixteen fields by position, from RecordNumber at 0 to UserName at 15. The values are
 * implicit, so inserting a member shifts every later value, including both key fields named above.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <see cref="Sage.SBD.Framework.DataAccess.DataProperty"/>
    /// <summary>
    /// Key:<see cref="ChecksumKey"/>,<see cref="UserName"/>
    /// </summary>
    public enum APIApplicationAccessProperty
    {
        RecordNumber,
        ChecksumKey,
        Name,
        ProductName,
        Version,
        Publisher,
        SigningAuthority,
        CertificateHash,
        ApplicationChecksum,
        SupplementalDescription,
        SupplementalChecksum,
        Access,
        DEKId,
        Revision,
        ValidationCheck,
        UserName
    }
}
