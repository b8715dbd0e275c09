/*
 * Shared base for the query readers: it holds the owning DescribedQuery and exposes its schema. It
 * also turns one entity into a row of values by walking the query's property descriptions and
 * reading each one through ReflectionHelper. Subclasses supply Read, GetValues and GetState, and
 * they use GetValuesFor to build each row.
 */
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public abstract class EntityReader<EntityType> : IDataReader, System.IDisposable
    {
        public EntityReader(DescribedQuery ownerQuery)
        {
            OwnerQuery = ownerQuery;
        }

        #region Properties

        protected DescribedQuery OwnerQuery { get; set; }

        #endregion

        #region Methods

        public abstract object[] GetValues();

        public abstract bool Read();

        public abstract QueryDeltaState GetState();

        #endregion

        #region Helpers

        public ObjectSchema GetSchema()
        {
            return OwnerQuery.SchemaDesc.GetObjectSchema();
        }

        protected object[] GetValuesFor(EntityType entity)
        {
            // There is one slot per property description, filled in the same order, so column i of
            // the row matches the i-th described property.
            object[] values = new object[OwnerQuery.SchemaDesc.Properties.Count];
            int v = 0;

            foreach (PropertyDescription p in OwnerQuery.SchemaDesc.Properties)
            {
                // A comma-separated Value names two paths: the first must yield a Guid tax id and
                // the second an amount. Any further parts are ignored.
                if (p.Value != null && p.Value.Contains(","))
                {
                    string[] props = p.Value.Split(',');

                    System.Guid taxId = (System.Guid)ReflectionHelper.GetValue(props[0], entity);
                    string taxKey = (taxId == System.Guid.Empty)
                        ? string.Empty
                        : taxId.ToString();

                    // For example, an empty tax id and an amount of 12.5 give
                    // [{"taxId":"","amount":12.5}]. The invariant culture keeps the decimal point
                    // whatever the thread culture is.
                    values[v++] = "[{\"taxId\":\"" + taxKey + "\",\"amount\":" + System.Convert.ToString(ReflectionHelper.GetValue(props[1], entity), System.Globalization.CultureInfo.InvariantCulture) + "}]";
                }
                else
                {
                    values[v++] = ReflectionHelper.GetValue(p.Value, entity);
                }
            }

            return values;
        }

        #endregion

        #region IDisposable Support

        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion
    }
}
