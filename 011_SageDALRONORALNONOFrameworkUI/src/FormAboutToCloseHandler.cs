namespace Sage.DALRONO.RALNONO.Framework.UI
{
	/// <summary>
	/// A delegate used to notify a FormController before OnClosing is called.
	/// </summary>
	public delegate void FormAboutToCloseHandler(object sender);
}
