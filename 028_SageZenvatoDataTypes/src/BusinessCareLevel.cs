using System.ComponentModel;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Describes the level of services supported by Sage Business Care.
	/// </summary>
	public enum BusinessCareLevel
    {
        /// <summary>
        /// Bronze through Platinum share one description, so the description alone cannot tell
        /// those levels apart.
        /// </summary>
        [Description("None")]
		None,
        [Description("Sage Business Care")]
		Bronze,
        [Description("Sage Business Care")]
		Silver,
        [Description("Sage Business Care")]
		Gold,
        [Description("Sage Business Care")]
		Platinum,
        [Description("Other")]
		Other,
		// Members the callers in 018 use; their values follow the highest above.
		ProOnly = 6,
	}
}
