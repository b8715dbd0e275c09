namespace Sage.Zenvato.UI.Controls
{
    /// <summary>A control that can apply the flat ("metro") style to itself.</summary>
    public interface IMetroUI
    {
        void ApplyMetroStyle();
    }
}
