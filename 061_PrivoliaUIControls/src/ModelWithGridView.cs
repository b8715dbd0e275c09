using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Privolia.UI.Controls.GridView;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// Component that keeps the layout data of every grid on a form so it can be saved when the
    /// form closes.
    /// </summary>
    public class ModelWithGridView : ValidatingComponent
    {
        private static ModelWithGridView m_nullModel = null;
        /// <summary>
        /// One shared, lazily made instance; it is not guarded against creation from two threads at
        /// once.
        /// </summary>
        public static new ModelWithGridView Null
        {
            get
            {
                if (m_nullModel == null)
                    m_nullModel = new ModelWithGridView();
                return m_nullModel;
            }
        }

        // Variable to store the resize data of all datagridviews used in a form/user control
        // This variable has to be of List<> type because some forms have more than 1 gridview control.
        List<GridViewInfo> m_gridViewInfoList = null;

        /// <summary>
        /// Created on first read, so callers never get null unless they assign null.
        /// </summary>
        public List<GridViewInfo> GridViewInfoList
        {
            get
            {
                if (m_gridViewInfoList == null)
                    m_gridViewInfoList = new List<GridViewInfo>();
                return m_gridViewInfoList;
            }
            set
            {
                m_gridViewInfoList = value;
            }
        }

        public override object Clone()
        {
            // Cloning returns the shared Null instance, not a copy of this model.
            return ModelWithGridView.Null;
        }

        // This should only be called when closing a form, not in a Dispose method for a
        // user control.
        /// <summary>
        /// Saves the resize data of all datagridview controls in the form/user control
        /// </summary>
        public virtual void FormClosed()
        {
            Sage50UIControlSupport.Instance.SaveGridViewInfo(this.GridViewInfoList);
        }

    }
}
