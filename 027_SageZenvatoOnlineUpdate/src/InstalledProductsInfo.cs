using System;
using System.Collections;


namespace Sage.Zenvato.OnlineUpdate
{
	#region InstalledProductInfo

	/// <summary>
	/// Contains Product name and version information for a product update link
	/// </summary>
	public class InstalledProductInfo : IComparable
	{
		/// <summary>
		/// Wraps CompareTo as an IComparer for ArrayList.Sort. Arguments that are not
		/// InstalledProductInfo throw ArgumentException.
		/// </summary>
		private sealed class UpdatableProductInfoComparer : IComparer
		{
			#region IComparer Members

			public int Compare( object x, object y )
			{
				if ( !( x is InstalledProductInfo ) )
				{
					throw new ArgumentException( "x parameter is not an InstalledProductInfo object" );
				}

				if ( !( y is InstalledProductInfo ) )
				{
					throw new ArgumentException( "y parameter is not an InstalledProductInfo object" );
				}

				InstalledProductInfo left = (InstalledProductInfo)x;
				InstalledProductInfo right = (InstalledProductInfo)y;

				return left.CompareTo( right );
			}

			#endregion

		}

		private static UpdatableProductInfoComparer updateProgramInfoComparer;
		private readonly string m_ProductName = string.Empty;
		private readonly string m_ProductVersion = string.Empty;

        public InstalledProductInfo(string productName, string productVersion)
		{
            ProductName = productName;
            ProductVersion = productVersion;
		}

		public string ProductName { get; private set; }

        public string ProductVersion { get; private set; }

		/// <summary>
		/// Allows comparing objects for use in sorting collections of custom classes.
		/// </summary>
		/// <param name="obj">Object to be compared to this instance</param>
		public int CompareTo( object obj )
		{
			int returnValue = 0;
			if ( obj is InstalledProductInfo )
			{
				InstalledProductInfo objToCompare = ( InstalledProductInfo )obj;
				// Compares name first, then version, both with culture-aware, case-sensitive
				// string comparison. Versions are ordered as text, not numerically.
				returnValue = string.Compare(ProductName, objToCompare.ProductName);
				if ( returnValue == 0 )
				{
					returnValue = string.Compare(ProductVersion, objToCompare.ProductVersion);
				}
				return returnValue;
			}
			
			// Null also reaches this throw, because the type check fails for null.
			throw new ArgumentException( "object is not a InstalledProductInfo" );
		}

		public static IComparer UpdatableProductInfoCompare
		{
			get
			{
				// A single shared comparer, created on first use.
				if ( updateProgramInfoComparer == null )
				{
					updateProgramInfoComparer = new UpdatableProductInfoComparer();
				}

				return updateProgramInfoComparer;
			}
		}
	}
	#endregion

	#region InstalledProductInfoCollection

	/// <summary>
	/// A collection that stores <see cref='InstalledProductInfo'/> objects.
	/// </summary>
	[Serializable()]
	public class InstalledProductInfoCollection : System.Collections.CollectionBase
	{
		#region Public methods
		
		public InstalledProductInfoCollection()
		{
		}

		/// <summary>
		/// Accessor to the indexer for this collection class.
		/// </summary>
		public InstalledProductInfo this[int index]
		{
			get
			{
				return ( ( InstalledProductInfo )List[index] );
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Add an element to this collection.
		/// </summary>
		public int Add( InstalledProductInfo value )
		{
			return ( List.Add( value ) );
		}

		/// <summary>
		/// Returns the index of a <see cref='InstalledProductInfo'/> in 
		///  the collection. Returns -1 if not found.
		/// </summary>
		public int IndexOf( InstalledProductInfo value )
		{
			return ( List.IndexOf( value ) );
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index 
		/// </summary>
		public void Insert( int index, InstalledProductInfo value )
		{
			List.Insert( index, value );
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		public void Remove( InstalledProductInfo value )
		{
			List.Remove( value );
		}

		/// <summary>
		/// Check to see if the collection contains the given object.
		/// </summary>
		public bool Contains( InstalledProductInfo value )
		{
			return ( List.Contains( value ) );
		}

		/// <summary>
		/// Check to see if the collection contains a product with the given name.
		/// </summary>
		public bool ContainsProduct( string productToSearch )
		{
			bool returnValue = false;
			IEnumerator enumerator = List.GetEnumerator();
			while ( !returnValue && enumerator.MoveNext() )
			{
				// Matches names case-insensitively and stops at the first hit. An empty collection
				// returns false.
				returnValue = ( string.Compare( ( ( InstalledProductInfo )enumerator.Current ).ProductName, productToSearch, true ) == 0 );
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the product with the given name.
		/// Searches for first occurace of the product with the name passed as an argument.
		/// Returns null if no entry found for the given product name.
		/// </summary>
		public InstalledProductInfo GetProductWithName( string productToSearch )
		{
			InstalledProductInfo returnValue = null;
			IEnumerator enumerator = List.GetEnumerator();
			while ( enumerator.MoveNext() )
			{
				// Case-insensitive. When a name appears more than once, the earliest entry is
				// returned.
				if ( string.Compare( ( ( InstalledProductInfo )enumerator.Current ).ProductName, productToSearch, true ) == 0 )
				{
					returnValue = ( InstalledProductInfo )enumerator.Current;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// For each of the <see cref="OnlineUpdateSettings.ZenvatoProductKeys"/> and
		/// <see cref="OnlineUpdateSettings.ProductAndServicesValues"/>
		/// that has a "Version" value, add it to the collection of <see cref="InstalledProductInfo"/>.
		/// </summary>
		public bool ReadZenvatoProducts()
		{
			// Cleared first, so repeated calls do not stack duplicates.
			Clear();

			foreach ( string subKeyName in OnlineUpdateSettings.ZenvatoProductKeys )
			{
				string versionValue = OnlineUpdateSettings.GetVersion( subKeyName );
				// Keys with no Version value, or an empty one, are skipped.
				if ((versionValue != null) && (versionValue != string.Empty))
				{
					InstalledProductInfo installedProductInfo = new InstalledProductInfo(subKeyName, versionValue);
					Add(installedProductInfo);
				}
			}

			// Not de-duplicated against the first loop, so a name found in both sources is added
			// twice.
			foreach (string subKeyName in OnlineUpdateSettings.ProductAndServicesValues)
			{
				// Value names are also looked up through GetVersion, so each one counts only if a
				// matching subkey with a Version exists under PRODUCT_KEY.
				string versionValue = OnlineUpdateSettings.GetVersion(subKeyName);
				if ((versionValue != null) && (versionValue != string.Empty))
				{
					InstalledProductInfo installedProductInfo = new InstalledProductInfo(subKeyName, versionValue);
					Add(installedProductInfo);
				}
			}


			// False when no entry with a version was found.
			return Count > 0;
		}

		public ArrayList GetSortedArrayList()
		{
			// Sorts the backing list in place and returns that list, not a copy. The collection's
			// own order changes, and edits made through the returned list bypass OnValidate.
			ArrayList innerList = InnerList;
			innerList.Sort( InstalledProductInfo.UpdatableProductInfoCompare );
			return innerList;
		}

		#endregion

		#region Overriden methods

		protected override void OnInsert( int index, object value )
		{
		}

		protected override void OnRemove( int index, object value )
		{
		}

		protected override void OnSet( int index, object oldValue, object newValue )
		{
		}

		protected override void OnValidate( object value )
		{
			// Requires an exact type match, so subclasses are rejected. A null item throws
			// NullReferenceException here, because the base check is not called. Type.GetType
			// finds this name only while the type lives in this assembly; otherwise it returns
			// null and every item is rejected.
			if ( value.GetType() != System.Type.GetType( "Sage.Zenvato.OnlineUpdate.InstalledProductInfo" ) )
			{
				throw new ArgumentException( "value must be of type InstalledProductInfo.", "value" );
			}
		}

		#endregion

	}

	#endregion
}
