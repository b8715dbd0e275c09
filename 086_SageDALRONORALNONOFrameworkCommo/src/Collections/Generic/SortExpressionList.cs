/*
 * List of sort expressions that rejects null entries and allows each property path at most once,
 * so a path cannot be sorted both ways. It wraps a List<SortExpression> and is constructed only
 * inside the assembly, as LoadModifiers does.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public sealed class SortExpressionList : System.Collections.Generic.IList<SortExpression>
	{
		internal SortExpressionList()
		{
			this.MyList = new List<SortExpression>();
		}

		private IList<SortExpression> MyList { get; set; }

		public int IndexOf( SortExpression item )
		{
			// item == default compares with null through SortExpression's operator, so
			// IndexOf(null) returns -1. A match needs both path and direction to be equal.
			if( item == default( SortExpression ) )
			{
				return -1;
			}

			return this.MyList.IndexOf( item );
		}

		public void Insert( int index, SortExpression item )
		{
			if( item == default( SortExpression ) )
			{
				throw new ArgumentException( "The list does not allow null references to be inserted." );
			}

			// Uniqueness is by path alone. With Name ascending present, inserting Name descending
			// throws and reports index 0.
			int existingPropertyIndex = this.IndexOfPropertyPath( item.PropertyPath );

			if( existingPropertyIndex != -1 )
			{
				throw new ArgumentException( "The specified item already exists at index number: " + existingPropertyIndex.ToString() );
			}

			this.MyList.Insert( index, item );

		}

		public void RemoveAt( int index )
		{
			this.MyList.RemoveAt( index );
		}

		public SortExpression this[int index]
		{
			get
			{
				return this.MyList[index];
			}
			set
			{
				if( value == default( SortExpression ) )
				{
					throw new ArgumentException( "The list does not allow null references to be inserted." );
				}

				int existingPropertyIndex = this.IndexOfPropertyPath( value.PropertyPath );

				// Replacing the same slot is allowed, so setting [0] to Name descending over Name
				// ascending succeeds. Placing a path that another slot holds throws.
				if( ( existingPropertyIndex == -1 ) || ( existingPropertyIndex == index ) )
				{
					this.MyList[index] = value;
				}
				else
				{
					throw new ArgumentException( "The specified item already exists at index number: " + existingPropertyIndex.ToString() );
				}
			}
		}

		public void Add( SortExpression item )
		{
			this.Insert( this.MyList.Count, item );
		}

		public void Clear()
		{
			this.MyList.Clear();
		}

		public bool Contains( SortExpression item )
		{
			// Contains and Remove use SortExpression.Equals, so the direction must match as well.
			return this.MyList.Contains( item );
		}

		public void CopyTo( SortExpression[] array, int arrayIndex )
		{
			this.MyList.CopyTo( array, arrayIndex );
		}

		public int Count
		{
			get
			{
				return this.MyList.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool Remove( SortExpression item )
		{
			return this.MyList.Remove( item );
		}

		public IEnumerator<SortExpression> GetEnumerator()
		{
			return this.MyList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.MyList.GetEnumerator();
		}

		public int IndexOfPropertyPath( string propertyPath )
		{
			// Scans with an ordinal, case-sensitive comparison for the first entry with this path.
			// A null or empty path returns -1.
			int result = -1;

			if( String.IsNullOrEmpty( propertyPath ) )
			{
				return result;
			}

			for( int i = 0; i < MyList.Count; i++ )
			{
				if( MyList[i].PropertyPath == propertyPath )
				{
					result = i;
					break;
				}
			}

			return result;
		}
	}
}
