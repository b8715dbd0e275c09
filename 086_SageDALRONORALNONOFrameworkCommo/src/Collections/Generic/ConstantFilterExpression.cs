using System.Resources;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	/// <summary>
	/// Expression for encapsulating custom data.  Each instance has an explicit or implicit type.
	/// Vanilla constants are not serialized with their type in strings, but the types are still
	/// applied.  Custom types are not serializable by this expression tree, certain SQL types are not
	/// fully supported (such as XML), but NULL and all numerical values and strings are supported.
	/// </summary>
	public sealed class ConstantFilterExpression : FilterExpression
	{
		internal ConstantFilterExpression(object value)
		{
			this.Value = value;
		}
		
		internal ConstantFilterExpression(System.Type valueType, object value) : this(value)
		{
			this.ValueType = valueType;
		}

		#region Properties

		public object Value
		{
			get;private set;
		}

		public System.Type ValueType
		{
			get;private set;
		}
		#endregion

        public override string ToSqlString(string format, ResourceManager resManager)
		{
			var output = string.Empty;

            if (string.IsNullOrEmpty(format) || format.Equals(FilterExpression.FormatString_EmbeddedSQL, System.StringComparison.CurrentCultureIgnoreCase))
			{
				// cast to proper type, but only if we have the type - the cast opportunistically allows folks that know types to not cast
				if(null != this.ValueType)
				{
					// Type.ToString gives the full type name, so an Int32 constant renders as
					// (System.Int32)"5".
					output += "(" + ValueType.ToString() + ")";
				}

				// Constant must be surrounded by quotes
				output += "\"" + System.Convert.ToString(Value) + "\"";

			} 
			else if (format.Equals(FilterExpression.FormatString_ParameterizedSQL, System.StringComparison.CurrentCultureIgnoreCase) || format.Equals(FilterExpression.FormatString_SQL, System.StringComparison.CurrentCultureIgnoreCase))
			{
				// SQL Escape Parameter characters -- this is the canonical framework escape character we use in SQL constants
                output = resManager.GetString("ParameterPrefix");
			} 
			else
			{
				throw new System.ArgumentException("Unknown format string.");
			}

		    return output;
		}
	}
}
