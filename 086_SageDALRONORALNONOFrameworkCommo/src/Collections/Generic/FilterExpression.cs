namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	using System.Resources;
	using Collections;

	/// <summary>
	/// Class serves as a base for expressions which comprise the predicate of a filter.
	/// Derived classes can hold metadata about the expression and may provide properties
	/// to access that metadata.  Every subclass should provide a ToSqlString() implementation.
	/// </summary>
	public abstract class FilterExpression
	{
		/// <summary>
		/// Conditional AND expression
		/// </summary>
		/// <param name="left">boolean value on the left-hand side</param>
		/// <param name="right">boolean value on the right-hand side</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression AndAlso(FilterExpression left, FilterExpression right)
		{
				// A null operand is not rejected here; it only fails later when ToSqlString runs.
				return new BinaryFilterExpression(BinaryFilterExpression.Operator.AndAlso, left, right);
		}
		
		/// <summary>
		/// Conditional OR expression
		/// </summary>
		/// <param name="left">boolean value on the left-hand side</param>
		/// <param name="right">boolean value on the right-hand side</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression OrElse(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.OrElse, left, right);
		}

		/// <summary>
		/// Is Equal expression
		/// </summary>
		/// <param name="left">left-hand side of equality operator</param>
		/// <param name="right">right-hand side of equality operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression Equal(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.Equal, left, right);
		}

		/// <summary>
		/// Is greater than expression
		/// </summary>
		/// <param name="left">left-hand side of greater than operator</param>
		/// <param name="right">right-hand side of greater than operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression GreaterThan(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.GreaterThan, left, right);
		}

		/// <summary>
		/// Is greater than or equal to expression
		/// </summary>
		/// <param name="left">left-hand side of greater than or equal to operator</param>
		/// <param name="right">right-hand side of greater than or equal to operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression GreaterThanOrEqual(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.GreaterThanOrEqual, left, right);
		}

		/// <summary>
		/// Is less than expression
		/// </summary>
		/// <param name="left">left-hand side of less than operator</param>
		/// <param name="right">right-hand side of less than operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression LessThan(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.LessThan, left, right);
		}

		/// <summary>
		/// Is less than or equal to expression
		/// </summary>
		/// <param name="left">left-hand side of less than or equal to operator</param>
		/// <param name="right">right-hand side of less than or equal to operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression LessThanOrEqual(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.LessThanOrEqual, left, right);
		}

		/// <summary>
		/// Is not equal expression
		/// </summary>
		/// <param name="left">left-hand side of not equal operator</param>
		/// <param name="right">right-hand side of not equal operator</param>
		/// <returns>A BinaryFilterExpression describing the operation and arguments</returns>
		public static BinaryFilterExpression NotEqual(FilterExpression left, FilterExpression right)
		{ 
			return new BinaryFilterExpression(BinaryFilterExpression.Operator.NotEqual, left, right);
		}

		/// <summary>
		/// Contains string expression
		/// </summary>
		/// <param name="left">left-hand side must be a PropertyFilterExpression</param>
		/// <param name="right">right-hand side must be a ConstantFilterExpression</param>
		/// <param name="pattern">string search pattern that controls the behavior of a contains expression</param>
		/// <returns>A String Expression describing the operation and arguments</returns>
		public static ContainsExpression Contains(ContainsExpression.SearchLocation pattern, FilterExpression left, ConstantFilterExpression right)
		{ 
			// Contains requires a constant on the right, because RHSSqlString casts it to
			// ConstantFilterExpression.
			return new ContainsExpression(pattern, left, right);
		}

		/// <summary>
		/// String serialization format supporting SQL strings where constants are replaced by
		/// a parameter placeholder
		/// </summary>
		public static readonly string FormatString_ParameterizedSQL = "Parameterized_SQL";
		
		/// <summary>
		/// String serialization format supporting SQL strings where embedded parameters are inline to
		/// the expression and the data type or value of the parameter is encoded into the string itself;
		/// Used primarily for debugging on the client side
		/// </summary>
		public static readonly string FormatString_EmbeddedSQL = "Embedded_SQL";

		/// <summary>
		/// Serialization format supporting SQL strings where embedded parameters are replaced by a placeholder.
		/// Output from ToSqlString() is immediately usable with at executing query.
		/// </summary>
		public static readonly string FormatString_SQL = "SQL";

		/// <summary>
		/// The internal constructor means expression kinds can only be defined in this assembly.
		/// </summary>
		internal FilterExpression()
		{
		}

		/// <summary>
		/// Constant expression.  The right-most return type in all expression trees is of this expression type.
		/// </summary>
		/// <param name="value">Constant value such as a string, datetime, int, etc</param>
		/// <returns>A ConstantFilterExpression describing the constant value (without explicit type)</returns>
		public static ConstantFilterExpression Constant(object value)
		{
			return new ConstantFilterExpression(value);
		}

		/// <summary>
		/// Constant expression.  The right-most return type in all expression trees is of this expression type.
		/// </summary>
		/// <param name="valueType">Type of constant</param>
		/// <param name="value">Constant value such as a string, datetime, int, etc</param>
		/// <returns>A ConstantFilterExpression describing the constant value (with explicit type)</returns>
		public static ConstantFilterExpression Constant(System.Type valueType, object value)
		{
			return new ConstantFilterExpression(valueType, value);
		}

		/// <summary>
		/// Accesses a property by name in the result set.  Property names are specified by a dotted path to the data, quite simply.
		/// </summary>
		/// <param name="propertyPath">name of the property to access by name</param>
		/// <returns>A PropertyFilterExpression encapsulating the name of the desired property</returns>
		public static PropertyFilterExpression Property(string propertyPath)
		{
			return new PropertyFilterExpression(propertyPath);
		}

		/// <summary>
		/// Negated property value for EqualTo or NotEqual - This is not part of the formal expression, and must only be evaluated by the engine.
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		public static NegatedPropertyExpression NegatedProperty( PropertyFilterExpression property)
		{
			return new NegatedPropertyExpression(property);
		}

		/// <summary>
		/// Method for serializing various forms of the expression.  Format strings are available as class constants.
		/// </summary>
		/// <param name="format"></param>
        /// <param name="resManager"></param>
		/// <returns></returns>
		public abstract string ToSqlString(string format, ResourceManager resManager);
	}
}
