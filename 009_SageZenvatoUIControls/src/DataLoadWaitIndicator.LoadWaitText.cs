namespace Sage.Zenvato.UI.Controls
{
    public partial class DataLoadWaitIndicator
    {
        /// <summary>The text shown beside the animation (what is being waited for).</summary>
        public string LoadWaitText
        {
            get { return controllerName.Text; }
            set
            {
                controllerName.Tag = value;
                controllerName.Text = value;
            }
        }
    }
}
