namespace Bratalin.NuForms.Payees.W2EConsent
{
    /// <summary>
    /// Payee of the W-2 electronic-delivery consent: names, TIN and e-mail, all held by Payee.
    /// </summary>
    public class W2EConsentEmployee : Payee
    {
    }
}
