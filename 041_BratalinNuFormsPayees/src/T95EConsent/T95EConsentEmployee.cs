namespace Bratalin.NuForms.Payees.T95EConsent
{
    /// <summary>
    /// Payee of the 1095 electronic-delivery consent: names, TIN and e-mail, all held by Payee.
    /// </summary>
    public class T95EConsentEmployee : Payee
    {
    }
}
