using Newtonsoft.Json.Serialization;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Indicates that a object within another object is need to be serialized using the Updated
    /// BaseContractResolver requirements defined here.
    /// </summary>
    public class NestedObjectWithNestedJsonField : NestedJsonField
    {
        #region Public Methods and Properties

        /// <summary>
        /// The resolver is used when the whole member is written into or read from the named JSON
        /// object. An empty alternate means none.
        /// </summary>
        public NestedObjectWithNestedJsonField(string fieldName, DefaultContractResolver resolver, string alternateName = "") : base(fieldName, alternateName, null)
        {
            Resolver = resolver;
        }

        public DefaultContractResolver Resolver { get; protected set; }

        #endregion Public Methods and Properties
    }
}
