namespace Sage.Zenvato.Domain.Properties
{
    /// <summary>
    /// The domain layer's message strings (the resource class its filter translators name).
    /// </summary>
    internal static class Resources
    {
        internal const string EntityReferenceFilterException = "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'";
        internal const string InvalidFilterConstructEntityReference = EntityReferenceFilterException;
        internal const string InvalidFilterConstruct_EntityReferencePathUsedWithNonEntityReference_Prop_1 = EntityReferenceFilterException;
    }
}
