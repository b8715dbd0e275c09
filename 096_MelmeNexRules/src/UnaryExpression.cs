using System;

namespace MelmeNex.Rules
{
	using MelmeNex.Core;
	using MelmeNex.Shared.Logging;


	/// <summary>
	/// Base for all expressions that take a single argument
	/// </summary>
	[Serializable]
	public abstract class UnaryExpression : Expression
	{
		#region Members
		private Expression m_operand = null;
		#endregion
		#region Public Members

		public Expression Operand
		{
			get
			{
				return m_operand;
			}
			set
			{
				if (m_operand != value)
				{
					m_operand = value;
					if (m_operand != null)
					{
						m_operand.Parent = this;
					}
					else
					{
						// Only logged; the next line still dereferences the null operand and
						// throws.
						AdvisorTraceSource.Instance.TraceException("Operand cannot be null.");
					}
					WindowExpressions = m_operand.WindowExpressions;
				}
			}
		}

		/// <summary>
		/// called when the root element in the CallStack is evaluated
		/// </summary>
		internal override void ResetTransientStates()
		{
			Operand.ResetTransientStates();
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor for UNARY expression
		/// </summary>
		protected UnaryExpression()
		{
		}
		#endregion
	}
}
