namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Interface to allow content provider to specify automatic tool tip
	/// content for designated controls. Avoids specifying same tool tip key for
	/// every control that needs the same tooltip content.
	/// </summary>
	public interface ISageToolTipContentProvider
	{
		///<summary> Interface method to specify the tool tip for the given key</summary>
		///<param name="toolTipKey"> The key or ID for the tool tip content needed </param>
		///<returns> An instance of the requested tool tip content text </returns>
        string GetToolTip(string toolTipKey);
    }
}
