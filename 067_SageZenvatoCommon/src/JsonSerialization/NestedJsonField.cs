using System;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Enables nested object to json json field mapping
    /// </summary>
    public class NestedJsonField : JsonField
    {
        #region Public Methods and Properties

        /// <summary>
        /// The name must be "object.path", or, for the subclass, the JSON object name alone.
        /// </summary>
        public NestedJsonField(string fieldName) : base(fieldName) { }
        public NestedJsonField(string fieldName, string alternateName, Type converterType = null) : base(fieldName, alternateName, converterType) { }

        #endregion Public Methods and Properties
    }
}
