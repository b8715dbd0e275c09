using System;
using System.Xml.Serialization;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
	/// <summary>
	/// Used to perform unary operations with a single value
	/// (e.g. -, !, sqrt(), round(), etc...)
	/// </summary>
	[Serializable]
	public abstract class UnaryExpression:Expression
	{

		/// <summary>
		/// Value to operate on
		/// </summary>
		private Expression m_operand = null;
		/// <summary>
		/// Assigning a new operand makes this node its parent and shares its window expression
		/// table, so a tree built bottom-up passes one table up to the root.
		/// </summary>
		public Expression Operand
		{
			get
			{
				return m_operand;
			}
			set
			{
				// Reassigning the same operand does nothing. Assigning null only logs an error,
				// and ResetTransientStates below will then throw.
				if(m_operand != value)
				{
					m_operand = value;
					if(m_operand != null)
					{
						m_operand.Parent = this;
						WindowExpressions = m_operand.WindowExpressions;
					}
					else
						IPALogger.Instance.WriteEvent(LogFile.RecordType.Error,"Operand cannot be null.");
				}
			}
		}	

		internal override void ResetTransientStates()
		{
			Operand.ResetTransientStates();
		}
	}
}
