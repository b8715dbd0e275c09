namespace Sage.PEP.Environment.Interface
{
    /// <summary>
    /// The contract of the system environment field provider (Sage.PEP.Environment.dll), which
    /// PEPDynamicEnvFields loads at run time: it gives the machine's environment fields as the
    /// text that PEPData uploads under SystemEnvironmentFields.
    /// </summary>
    public interface IPEPEnvironmentFields
    {
        string GetEnvironmentFields(string applicationID, int timeout);
    }
}
