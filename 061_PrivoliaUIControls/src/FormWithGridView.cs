using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Privolia.UI.Controls.GridView;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// A form over a model that holds grids: it remembers each grid with the layout information it
    /// was loaded from (GridViewUtility.LoadAndSetupGridView registers them), and on closing copies
    /// every grid's column layout back into its information, saves it (GridViewInfo.SaveGridColumns,
    /// the counterpart of the LoadGridViewInfo done on loading) and lets the model save its list.
    /// </summary>
    public class FormWithGridView : BaseForm
    {
        private Dictionary<SimplyGridView, GridViewInfo> m_gridViews;
        private ModelWithGridView m_model;

        /// <summary>The grids of this form, each with the layout information it was loaded from.</summary>
        public Dictionary<SimplyGridView, GridViewInfo> GridViews
        {
            get
            {
                if (m_gridViews == null)
                    m_gridViews = new Dictionary<SimplyGridView, GridViewInfo>();
                return m_gridViews;
            }
        }

        /// <summary>The model the form shows; the shared null model until one is given.</summary>
        public ModelWithGridView Model
        {
            get { return m_model ?? ModelWithGridView.Null; }
            set { m_model = value; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (KeyValuePair<SimplyGridView, GridViewInfo> grid in GridViews)
            {
                GridViewUtility.SaveGridColumns(grid.Key, grid.Value);
                grid.Value.SaveGridColumns();
            }
            Model.FormClosed();
            base.OnFormClosed(e);
        }
    }
}
