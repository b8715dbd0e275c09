using System;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The base of the program's main (non-dialog) windows: a window menu (File, Help) that derived
    /// windows customise, and the "data ready" signal the native host sends once the window's data is
    /// loaded.
    /// </summary>
    public class ZenvatoForm : BaseZenvatoForm
    {
        /// <summary>The names of the window menu's items.</summary>
        public enum Menus
        {
            File,
            FileClose,
            Help,
            HelpWindow,
            HelpHowDoI,
        }

        /// <summary>What the host passes with the data-ready signal.</summary>
        public class DataReadyBaseInfo
        {
        }

        protected MainMenu m_FormMenu = new MainMenu();

        /// <summary>The "What's This?" help of the window's controls (the windows' designer code sets it).</summary>
        protected WhatsThisProvider whatsThisProvider = new WhatsThisProvider();

        /// <summary>Whether the Help menu has a "How do I" entry; set before CustomizeHelpMenu runs.</summary>
        protected bool HasHowDoIMenu { get; set; } = true;

        /// <summary>Raised when the host signals that the window's data is ready.</summary>
        public event EventHandler WindowDataReady;

        public ZenvatoForm()
        {
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!IsDesignMode)
            {
                m_FormMenu.MenuItems.Clear();
                CustomizeFileMenu();
                CustomizeHelpMenu();
                Menu = m_FormMenu;
            }
            base.OnLoad(e);
        }

        protected virtual void CustomizeFileMenu()
        {
            MenuItem mnuFile = new MenuItem(ResourceManager.Instance.GetString("BaseFormFile"));
            mnuFile.Name = Menus.File.ToString();
            m_FormMenu.MenuItems.Add(mnuFile);

            MenuItem close = new MenuItem(ResourceManager.Instance.GetString("BaseFormFileClose"), new EventHandler(OnMenuClose));
            close.Name = Menus.FileClose.ToString();
            mnuFile.MenuItems.Add(close);
        }

        protected virtual void CustomizeHelpMenu()
        {
            MenuItem mnuHelp = new MenuItem(ResourceManager.Instance.GetString("BaseFormHelp"));
            mnuHelp.Name = Menus.Help.ToString();
            m_FormMenu.MenuItems.Add(mnuHelp);

            MenuItem window = new MenuItem(ResourceManager.Instance.GetString("BaseFormHelpWindow"), new EventHandler(OnMenuHelp));
            window.Name = Menus.HelpWindow.ToString();
            mnuHelp.MenuItems.Add(window);
            if (HasHowDoIMenu)
            {
                MenuItem howDoI = new MenuItem(ResourceManager.Instance.GetString("BaseFormHelpHowDoI"), new EventHandler(OnMenuHelp));
                howDoI.Name = Menus.HelpHowDoI.ToString();
                mnuHelp.MenuItems.Add(howDoI);
            }
        }

        protected void OnMenuClose(object sender, EventArgs e)
        {
            Close();
        }

        private void OnMenuHelp(object sender, EventArgs e)
        {
            OnHelpRequested(new HelpEventArgs(MousePosition));
        }

        public virtual void SignalWindowDataReady(DataReadyBaseInfo info)
        {
            WindowDataReady?.Invoke(this, EventArgs.Empty);
        }
    }
}
