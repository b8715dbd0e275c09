namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageStatusString.
	/// </summary>
	public interface ISageStatusString
	{
        /// <summary>
        /// A single settable status text.
        /// </summary>
        string StatusString { get; set;}
    }
}
