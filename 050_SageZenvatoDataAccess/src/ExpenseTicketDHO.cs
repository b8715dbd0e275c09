using System;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DHO representing an expense ticket.
	/// </summary>
	[Serializable]
	public class ExpenseTicketDHO: TicketDHO
	{
		/// <summary>
		/// Sets the Tickettype to 1 for expense tickets.
		/// </summary>
		public ExpenseTicketDHO()
		{
				// Every new instance starts as an expense ticket, so callers do not need to set
				// the type.
				Tickettype = DataTypes.TicketType.Expense;
		}

		/// <summary>
		/// Key accessor for the ExpenseTicketDHO: basically a typed Guid.
		/// </summary>
		public override KeyInfoBase Key
		{
			// A new key object is built on each read, wrapping the inherited Guid.
			get { return(new KeyInfo<Guid>(Guid)); }
		}

		#region Stub methods

		/// <summary>
		/// Returns the load grouping identifier for the property given.
		/// </summary>
		/// <param name="propertyName">propertyName to find grouping identifier for.</param>
		/// <returns></returns>
		public override int GetGroupNumber(string propertyName)
		{
			// No property here belongs to a load group, so IsPropertyLoaded always falls through
			// to the base check.
			return(-1);
		}

		/// <summary>
		/// Is the "loading group" for this property loaded?
		/// </summary>
		/// <param name="propertyName">propertyName to check if specified group has been loaded.</param>
		/// <returns>True if loaded false otherwise.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
				return(this.HasGroupBeenLoaded(groupNumber));
			}
			else
			{
				return(base.IsPropertyLoaded(propertyName));
			}
		}

		#endregion

		/// <summary>
		/// Creates a deep clone of this DHO instance.
		/// </summary>
		/// <returns>Newly cloned instance of this DHO with same state.</returns>
		public override object Clone()
		{
			// No extra fields are declared here, so the base clone already carries the full state.
			ExpenseTicketDHO clone = (ExpenseTicketDHO)base.Clone();
			return(clone);
		}
	}
}
