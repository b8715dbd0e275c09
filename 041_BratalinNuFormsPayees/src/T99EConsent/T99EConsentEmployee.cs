namespace Bratalin.NuForms.Payees.T99EConsent
{
    /// <summary>
    /// Payee of the 1099 electronic-delivery consent: names, TIN and e-mail, all held by Payee.
    /// </summary>
    public class T99EConsentEmployee : Payee
    {
    }
}
