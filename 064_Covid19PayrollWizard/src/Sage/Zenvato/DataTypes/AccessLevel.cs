namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Different access levels that can be applied to the different modules.
	/// </summary>
	public enum AccessLevel
	{
        /// <summary>
        /// No access
        /// </summary>
		None,
        /// <summary>
        /// Read
        /// </summary>
		Read,
        /// <summary>
        /// Add
        /// </summary>
		Add,
        /// <summary>
        /// Edit
        /// </summary>
		Edit,
        /// <summary>
        /// Full
        /// </summary>
		Full
	}
}
