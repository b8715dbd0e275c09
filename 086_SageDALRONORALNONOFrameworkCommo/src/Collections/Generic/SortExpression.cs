/*
 * Immutable sort key made of a property path and a direction, built through OrderByAscending or
 * OrderByDescending. Two instances are equal when both path and direction match.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public sealed class SortExpression
	{
		internal SortExpression( string propertyPath, bool isAscending )
		{
			// Rejects null, empty and whitespace-only paths; for example, "  " trims to empty and
			// throws ArgumentException.
			if( String.IsNullOrEmpty( propertyPath ) || String.IsNullOrEmpty( propertyPath.Trim() ) )
			{
				throw new ArgumentException( "propertyPath cannot be empty or null." );
			}

			this.PropertyPath = propertyPath;
			this.IsAscending = isAscending;
		}

		public static SortExpression OrderByAscending( string propertyPath )
		{
			return new SortExpression( propertyPath, true );
		}

		public static SortExpression OrderByDescending( string propertyPath )
		{
			return new SortExpression( propertyPath, false );
		}

		public string PropertyPath { get; private set; }
		public bool IsAscending { get; private set; }

		#region Equality and Hash Code

		public override int GetHashCode()
		{
			// The direction shifts the path hash by Int32.MaxValue or Int32.MinValue, so Name
			// ascending and Name descending usually hash apart. The sum wraps in an unchecked
			// context.
			return ( this.IsAscending ? Int32.MaxValue : Int32.MinValue ) + this.PropertyPath.GetHashCode();
		}

		public override bool Equals( object obj )
		{
			bool result = false;

			if( obj != null )
			{
				SortExpression that = obj as SortExpression;

				if( that != null )
				{
					// String.Compare is case-sensitive, so "Name" and "name" are different sort
					// keys.
					result = ( String.Compare( this.PropertyPath, that.PropertyPath ) == 0 ) && ( this.IsAscending == that.IsAscending );
				}
			}

			return result;
		}

		public static bool operator ==( SortExpression a, SortExpression b )
		{
			bool result;

			// Casting to object avoids recursing into this operator. null == null is true, and
			// null == x delegates to x.Equals(null), which is false.
			if( ( object )a != null )
			{
				result = a.Equals( b );
			}
			else if( ( object )b != null )
			{
				// this is the scenario for: null == a
				result = b.Equals( a );
			}
			else
			{
				// both values are null
				result = true;
			}

			return result;
		}

		public static bool operator !=( SortExpression a, SortExpression b )
		{
			return !( a == b );
		}

		#endregion
	}
}
