using System;
using System.Collections.Generic;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Describes a sort order by a given property and sort direction.
    /// </summary>
    /// <seealso cref="PropertySortDirection"/>
    public class PropertySortOrder
    {
        /// <summary>
        /// Immutable once constructed. Any enum value can name the property.
        /// </summary>
        private readonly System.Enum m_property;
        private readonly PropertySortDirection m_direction;

        /// <summary>
        /// Creates the sort order.
        /// </summary>
        /// <param name="property">The property on which to sort.</param>
        /// <param name="direction">The direction in which to sort.</param>
        public PropertySortOrder(System.Enum property, PropertySortDirection direction)
        {
            this.m_property = property;
            this.m_direction = direction;
        }

        /// <summary>
        /// The property on which to sort (from a property enumeration type).
        /// </summary>
        public System.Enum Property
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.m_property;
            }
        }

        /// <summary>
        /// The direction in which to sort.
        /// </summary>
        /// <seealso cref="PropertySortDirection"/>
        public PropertySortDirection Direction
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.m_direction;
            }
        }
    }

    /// <summary>
    /// Base class for filter objects which represent the arguments to
    /// the Get methods of the DLOs which return a set of entities of a given type.
    /// </summary>
    /// <seealso cref="EntityFilter"/>
    public class EntitySortOrder
    {
        /// <summary>
        /// Stays null until SortOrders is read, so HasSortOrder can answer without creating a list.
        /// </summary>
        private List<PropertySortOrder> m_sortOrders;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <seealso cref="SortOrders"/>
        public EntitySortOrder()
            : base()
        {
        }

        /// <summary>
        /// Collection of sort orders.
        /// </summary>
        public List<PropertySortOrder> SortOrders
        {
            // Never returns null, and the same list is returned every time, so callers add to it
            // directly.
            get
            {
                if (m_sortOrders == null)
                {
                    m_sortOrders = new List<PropertySortOrder>();
                }
                return m_sortOrders;
            }
        }

        /// <summary>
        /// True when SortOrders is non-null and non-empty.
        /// </summary>
        public bool HasSortOrder
        {
            get { return (m_sortOrders != null && m_sortOrders.Count > 0); }
        }

        /// <summary>
        /// Converts this object to a string.  Generally used
        /// only for debugging purposes.
        /// </summary>
        /// <returns>A string version of this object.</returns>
        public override string ToString()
        {
            StringBuilder filterText = new StringBuilder();

            // GetType().Name reports the derived class. For example: "EntityFilter with sort
            // order: Name ASC Date DESC".
            filterText.AppendFormat("{0} with sort order:", this.GetType().Name);
            if(!this.HasSortOrder)
            {
                filterText.Append(" (no sort order)");
            }
            else
            {
                foreach (PropertySortOrder sortOrder in this.SortOrders)
                {
                    filterText.Append(" ");
                    filterText.Append(sortOrder.Property.ToString());
                    filterText.Append(" ");
                    // Every direction other than Ascending prints as DESC.
                    if(sortOrder.Direction == PropertySortDirection.Ascending)
                    {
                        filterText.Append("ASC");
                    }
                    else
                    {
                        filterText.Append("DESC");
                    }
                }
            }

            return filterText.ToString();
        }
    }

    /// <summary>
    /// Base class for filter objects which represent the arguments to
    /// the Get methods of the DLOs which return a set of entities of a given type.
    /// </summary>
    public class EntityFilter : EntitySortOrder
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EntityFilter()
            : base()
        {
        }
    }
}
