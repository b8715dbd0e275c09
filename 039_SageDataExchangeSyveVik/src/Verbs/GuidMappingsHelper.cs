namespace Sage.Data.Exchange.SyveVik.Verbs
{
    /// <summary>
    /// Maps the keys of objects from the other side to the company's own (held by every verb);
    /// no verb of this build reads it.
    /// </summary>
    public class GuidMappingsHelper
    {
    }
}
