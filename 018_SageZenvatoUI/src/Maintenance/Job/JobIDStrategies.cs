using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Job
{
    /// <summary>Change Job ID strategy. Its title and labels are the ChangeID.Job strings.</summary>
    public class ChangeJobIDStrategy : BaseCaptureIDStrategy
    {
        public ChangeJobIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Job.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Job.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Job.NewIDLabel", false);
        }
    }

}
