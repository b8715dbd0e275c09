using System;
using System.Linq.Expressions;

namespace MelmeNex.Rules
{
	/// <summary>
	/// A <see cref="BinaryExpression"/> that performs no operations, but simply signals that it's ok to not have an action.
	/// </summary>
	[Serializable]
	public class NoOpExpression : BinaryExpression
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the <see cref="NoOpExpression"/> class.
		/// </summary>
		public NoOpExpression() { }

		/// <summary>
		/// Creates a new instace of the <see cref="NoOpExpression"/> class.
		/// </summary>
		/// <param name="left">The left side condition.</param>
		/// <param name="right">The right side condition.</param>
		public NoOpExpression(Expression left, Expression right)
		{
			this.Left = left;
			this.Right = right;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Gets/sets the custom version number used for some objects.
		/// </summary>
		public override uint Version { get; set; }

		/// <summary>
		/// When overridden in a derived class, gets the expression's value type.
		/// </summary>
		internal override Type ValueType { get { return ms_valueType; } }

		/// <summary>
		/// Evaluates the expression and returns the result. This method should internally implement traversal of the <see cref="Left"/> and <see cref="Right"/> child components.
		/// </summary>
		/// <returns>The evaluated expression's result.</returns>
		internal override object Evaluate(BaseRuleEventArg args)
		{
			// Checked first, so a cancelled evaluation thread stops before either child expression
			// runs or any usage gets logged.
			ThrowIfEvaluationThreadCancelled();

			// Defaults to true, so with no temporal constraints the expression always reports
			// success, whatever its children return.
			bool result = true;
			// A virtual root evaluated by a parent only tests timing, and skips evaluating its
			// children and logging usage.
			if ((this.IsEvaluatingAsRoot == false) && (this.IsVirtualRoot == true) && (this.HasTemporalConstraints == true))
			{
				result = TestTemporalConstraints();
			}
			else
			{
				// The children run only for their side effects, and their results are discarded.
				this.Left.Evaluate(args);
				this.Right.Evaluate(args);

				// Usage is logged before the constraints are tested, so a failing time check still
				// records a use.
				if (this.HasTemporalConstraints == true)
				{
					LogUsage(); // Log this as a used rule
					result = TestTemporalConstraints();
				}
			}

			OnEvaluated(result, args);
			return result;
		}
		#endregion

		#region Private Variables

		/// <summary>
		/// Stores the static type of this class.
		/// </summary>
		private static Type ms_valueType = typeof (bool);

		#endregion
	}
}
