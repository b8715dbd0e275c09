using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// Joins a Track It panel to the status note model of its transaction window: each subclass
    /// makes the model for its window (DialogID) and names the status code type its transactions
    /// use. The panel's controls are bound to the model's status note through one binding agent.
    /// </summary>
    public abstract class ProcessFlowControllerBase
    {
        protected ProcessFlowModel m_Model;
        private BindingAgent m_bindingAgent;

        public abstract StatusCodeType TrackableTransactionType { get; }

        public ProcessFlowModel Model
        {
            get { return m_Model; }
        }

        public BindingAgent ControllerBindingAgent
        {
            get { return m_bindingAgent; }
        }

        /// <summary>The transaction (post order) whose status note the panel shows.</summary>
        public int PostOrder
        {
            get { return m_Model.PostOrder; }
            set { m_Model.PostOrder = value; }
        }

        public void Initialize(ProcessFlowPanel panel)
        {
            m_bindingAgent = new BindingAgent(panel);
        }

        public void AddControlMapping(object control, string controlProperty, string modelProperty)
        {
            m_bindingAgent.AddControlMapping(control, controlProperty, m_Model.ModelStatusNote, modelProperty);
        }

        /// <summary>A new transaction: the model's defaults, shown in the panel.</summary>
        public void New()
        {
            m_Model.New();
            m_bindingAgent.PullDataFromAllBoundObjects();
        }

        public void Load(int postOrder)
        {
            m_Model.Load(postOrder);
        }

        public void Save()
        {
            m_bindingAgent.PushDataFromAllControls();
            m_Model.Save();
        }

        public bool HasChanges()
        {
            return m_Model.HasChanges();
        }

        public void Delete()
        {
            m_Model.Delete();
        }
    }
}
