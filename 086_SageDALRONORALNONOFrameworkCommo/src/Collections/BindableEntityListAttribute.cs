using System;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	#region BindableEntityListAttribute Class
    /// <summary>
    /// Base class indicating a BasicList&lt;T&gt; for use with smart component
    /// binding and designer
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=true)]
	public sealed class BindableEntityListAttribute : System.Attribute
    {
        #region Fields:
        private Type m_itemType;
        #endregion

        #region Constructors:
        public BindableEntityListAttribute(Type itemType)
        {
            // Stored as given; a null type is not rejected.
            m_itemType = itemType;
        }

        public System.Type ItemType
        {
            get { return m_itemType; }
        }
        #endregion
    }
	#endregion
}
