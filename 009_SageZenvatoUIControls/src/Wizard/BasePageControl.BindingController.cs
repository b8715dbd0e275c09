using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>A wizard controller whose pages' controls are bound through one binding agent (093's payroll setup wizard).</summary>
    public interface IBindingWizardController : IWizardController
    {
        BindingAgent CurrentBindingAgent { get; }
    }

    /// <summary>What 093's wizard pages use of their base: the controller under its field name, and the pull of the bound values into the page's controls.</summary>
    public partial class BasePageControl<T>
    {
        protected T m_controller
        {
            get { return Controller; }
        }

        /// <summary>Fills the page's bound controls from the objects they are bound to.</summary>
        protected void PullDataFromBoundObjects(T controller)
        {
            IBindingWizardController bindingController = controller as IBindingWizardController;
            if (bindingController != null && bindingController.CurrentBindingAgent != null)
                bindingController.CurrentBindingAgent.PullDataFromAllBoundObjects();
        }

        /// <summary>The plain dialog-key handling (as ZenvatoUserControl's), for pages that map keys themselves.</summary>
        protected bool BaseWrapperProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }
    }
}
