using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Maintenance
{
    /// <summary>
    /// The base of the maintenance windows (employees, customers, vendors...): a look-up box (SDE)
    /// naming the record shown, the window's tab pages, and Save and Close buttons. A derived window
    /// sets SDE and its Controller and adds its pages to Tabs. Choosing an ID in the SDE shows that
    /// record; Save writes the record shown back to the company.
    /// </summary>
    public class BaseMaintenanceView : ZenvatoForm, IMaintenanceView
    {
        private EntitySDE m_sde;
        private readonly Panel m_header = new Panel { Dock = DockStyle.Top, Height = 36 };

        public BaseMaintenanceView()
        {
            Tabs = new TabControl { Dock = DockStyle.Fill, Name = "m_tabs" };
            SaveButton = new Button { Name = "m_buttonSave", Text = "&Save", Location = new Point(8, 6) };
            CloseButton = new Button { Name = "m_buttonClose", Text = "&Close", Location = new Point(90, 6) };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(SaveButton);
            buttons.Controls.Add(CloseButton);
            SaveButton.Click += (s, e) => Save();
            CloseButton.Click += (s, e) => Close();
            Controls.Add(Tabs);
            Controls.Add(m_header);
            Controls.Add(buttons);
            Size = new Size(760, 560);
        }

        /// <summary>The look-up box of the record shown.</summary>
        public EntitySDE SDE
        {
            get { return m_sde; }
            protected set
            {
                m_sde = value;
                m_sde.Location = new Point(8, 6);
                m_sde.Width = 180;
                m_header.Controls.Add(m_sde);
                m_sde.SelectionChangeCommitted += (s, e) => LoadEntity(m_sde.Text);
            }
        }

        /// <summary>The window's controller (set by the derived window).</summary>
        protected BaseController Controller { get; set; }

        public TabControl Tabs { get; private set; }

        public Button SaveButton { get; private set; }

        public Button CloseButton { get; private set; }

        /// <summary>Shows the record with the ID (an empty ID leaves the record shown).</summary>
        public void LoadEntity(string id)
        {
            if (string.IsNullOrEmpty(id) || Controller == null)
                return;
            Controller.LoadEntity(id);
            if (m_sde != null)
                m_sde.Text = id;
        }

        /// <summary>Saves the record shown; a refusal (validation) is shown to the user.</summary>
        public virtual bool Save()
        {
            try
            {
                Controller.Save();
                return true;
            }
            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException e)
            {
                ZenvatoMessageBox.Show(this, 0L, e.Message);
                return false;
            }
        }
    }
}
