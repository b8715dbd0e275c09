/*
 * Base for report panels that offer sort and summary options. A flags value says which of sort-by,
 * sort direction and summarize apply. During InitializeThisControl, ApplyControlsAvailable hands
 * each availability to a virtual setter that subclasses can override. Here the setters do nothing
 * and the input properties return null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    [ToolboxItem(false)]
    public class SortSummBaseReportControl : ReportUserControlBase, ISortSummControl
    {
        protected Label m_sortNotAvailLbl;
        protected Label m_summaryNotAvailLbl;
        /// <summary>
        /// Defaults to sort-by and summarize but not sort direction, so IsSortDirectionAvailable is
        /// false unless a caller adds that flag.
        /// </summary>
        protected SortSummControlTypes.ControlsAvailable m_controlsAvailableFlags = (SortSummControlTypes.ControlsAvailable.Sortby_Available | SortSummControlTypes.ControlsAvailable.Summarize_Available);

        public SortSummBaseReportControl()
        {
        }
        
        public bool IsSortAvailable
        {
            get
            {
                return ((ControlAvailableFlags & SortSummControlTypes.ControlsAvailable.Sortby_Available) == SortSummControlTypes.ControlsAvailable.Sortby_Available);
            }
        }
        public bool IsSortDirectionAvailable
        {
            get
            {
                return ((ControlAvailableFlags & SortSummControlTypes.ControlsAvailable.SortDirection_Available) == SortSummControlTypes.ControlsAvailable.SortDirection_Available);
            }
        }
        public bool IsSummarizeAvailable
        {
            get
            {
                return ((ControlAvailableFlags & SortSummControlTypes.ControlsAvailable.Summarize_Available) == SortSummControlTypes.ControlsAvailable.Summarize_Available);
            }
        }
        public SortSummControlTypes.ControlsAvailable ControlAvailableFlags
        {
            get
            {
                return m_controlsAvailableFlags;
            }
            // Storing new flags does not reapply them. Set them before Initialize, or call
            // ApplyControlsAvailable afterwards, for the change to take effect.
            set
            {
                m_controlsAvailableFlags = value;
            }
        }

        /// <summary>
        /// Virtual and null here, so a panel must override it to expose a sort input.
        /// </summary>
        public virtual ComboBox SortSelector
        {
            get
            {
                return null;
            }
        }
        public virtual ZenvatoCheckBox SortDirectionCheck
        {
            get
            {
                return null;
            }
        }
        public virtual ZenvatoCheckBox SummaryCheck
        {
            get
            {
                return null;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        // 
        // Functions used by derived classes
        // 
        public override void InitializeThisControl()
        {
            ApplyControlsAvailable();
        }

        /// <summary>
        /// Each setter receives the matching Is...Available value, so true means the feature is on.
        /// </summary>
        public virtual void ApplyControlsAvailable()
        {
            SetSortNotAvailable(IsSortAvailable);
            SetSortDirectionNotAvailable(IsSortDirectionAvailable);
            SetSummaryNotAvailable(IsSummarizeAvailable);
        }

        protected virtual void SetSortNotAvailable(bool avail)
        {
        }
        protected virtual void SetSortDirectionNotAvailable(bool avail)
        {
        }
        protected virtual void SetSummaryNotAvailable(bool avail)
        {
        }

        protected virtual void InitializeEmbeddedHelpToolTips()
        {
        }
    }
}
