namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// This interface should be implemented by a business object to indicate that the object
	/// exposes freight functionality.
	/// </summary>
    internal interface ISupportsFreight
	{
		/// <summary>
		/// Gets the freight amount for the PO
		/// </summary>
        decimal FreightAmount { get; }

		/// <summary>
		/// Gets the freight account reference for the PO
		/// </summary>
        EntityReference<Account> FreightAccountReference { get; }
	}
}
