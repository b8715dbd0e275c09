namespace Sage.Data.Exchange.SyveVik.Queries
{
    public static class ObjectSchemaExtensions
    {
        /// <summary>The position of the delta key among the schema's properties; -1 when it has none.</summary>
        public static int GetDeltaKeyIndex(this ObjectSchema schema)
        {
            if (schema.DeltaKey == null)
                return -1;
            return System.Array.FindIndex(schema.Properties, p => p.Name == schema.DeltaKey.Name);
        }
    }
}
