namespace Sage.Zenvato.Common.Tools
{
    /// <summary>
    /// Public key, subject and issuer of a code-signing certificate that SignTools trusts. Two
    /// entries are equal when all three strings are, so the list does not take the same one twice.
    /// </summary>
    public class TrustedCertificateProperties
    {
        public TrustedCertificateProperties(string certificatePublicKey, string certificateSubject, string certificateIssuer)
        {
            CertificatePublicKey = certificatePublicKey;
            CertificateSubject = certificateSubject;
            CertificateIssuer = certificateIssuer;
        }

        public string CertificatePublicKey { get; private set; }
        public string CertificateSubject { get; private set; }
        public string CertificateIssuer { get; private set; }

        public override bool Equals(object obj)
        {
            TrustedCertificateProperties other = obj as TrustedCertificateProperties;
            return other != null && CertificatePublicKey == other.CertificatePublicKey &&
                CertificateSubject == other.CertificateSubject && CertificateIssuer == other.CertificateIssuer;
        }

        public override int GetHashCode()
        {
            return (CertificatePublicKey ?? string.Empty).GetHashCode() ^ (CertificateSubject ?? string.Empty).GetHashCode();
        }
    }
}
