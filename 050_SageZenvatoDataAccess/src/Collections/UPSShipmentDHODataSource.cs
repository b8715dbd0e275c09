using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	/// <summary>
	/// Represents a collection of UPSShipmentDHO objects.
	/// </summary>
	public class UPSShipmentDHODataSource : DHODataSource {
        /// <summary>
		/// Initializes a new instance of the UPSShipmentDHODataSource class.
		/// </summary>
		public UPSShipmentDHODataSource() : this( false ) {
		}

        /// <summary>
		/// Initializes a new instance of the UPSShipmentDHODataSource class.
		/// </summary>
        public UPSShipmentDHODataSource( bool async ) : base( async ) {
		}

		/// <summary>
		/// Gets the type of object inside this collection.
		/// </summary>
		override protected Type ItemType {
			// Items the base class builds from this collection are created as this type, so it has
			// to match the entity the data object below loads.
			get {
				return typeof( UPSShipmentDHO );
			}
		}

		/// <summary>
		/// Gets the DLO to use for implementing all database access the DataProvider object.
		/// </summary>
		override protected EntityDLO DLO {
			get {
                // Every instance shares the one data object, so all database work for these
                // shipments goes through the same place.
                return UPSShipmentDLO.Instance;				
			}
		}
	}
}
