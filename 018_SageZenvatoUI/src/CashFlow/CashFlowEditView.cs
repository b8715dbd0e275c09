// The cash-flow forecast window that the bridge image (010) opens by DialogID with the forecast's ID:
// the forecast of that ID (a new one when none has it) read and written through 050's CashFlowDLO.
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.CashFlow
{
    /// <summary>A cash-flow forecast: its ID (the SDE, read back by the bridge), description and notes; Save stores it.</summary>
    [Dialog(DialogID.maintCashFlowView)]
    public class CashFlowEditView : ZenvatoForm
    {
        private readonly TextBox m_description = new TextBox { Bounds = new Rectangle(110, 40, 270, 22), MaxLength = 50 };
        private readonly TextBox m_notes = new TextBox { Bounds = new Rectangle(110, 68, 270, 22), MaxLength = 250 };
        private CashFlowDHO m_forecast;

        public CashFlowEditView(string id)
        {
            Text = "Cash Flow Forecast";
            ClientSize = new Size(392, 135);
            SDE = new TextBox { Bounds = new Rectangle(110, 12, 150, 22), MaxLength = 30 };
            SDE.Validated += (s, e) => { if (SDE.Text != m_forecast.CashflowID) LoadForecast(SDE.Text); };
            var save = new Button { Text = "Save", Bounds = new Rectangle(224, 100, 75, 25) };
            save.Click += (s, e) => SaveForecast();
            var close = new Button { Text = "Close", Bounds = new Rectangle(305, 100, 75, 25) };
            close.Click += OnMenuClose;
            Controls.AddRange(new Control[] { new Label { Text = "Cash Flow ID", Bounds = new Rectangle(12, 15, 95, 20) }, SDE,
                new Label { Text = "Description", Bounds = new Rectangle(12, 43, 95, 20) }, m_description,
                new Label { Text = "Notes", Bounds = new Rectangle(12, 71, 95, 20) }, m_notes, save, close });
            CancelButton = close;
            LoadForecast(id);
        }

        public Control SDE { get; protected set; }

        private void LoadForecast(string id)
        {
            EntityDHO dho = null;
            if (id.Length > 0)
                using (DbOperationContext operation = CashFlowDLO.Instance.GetDbOperationContext(true))
                    CashFlowDLO.Instance.TryLoad(new KeyInfo<string>(id), operation, out dho);
            m_forecast = dho as CashFlowDHO ?? new CashFlowDHO { CashflowID = id };
            SDE.Text = id;
            m_description.Text = m_forecast.CashflowDescription;
            m_notes.Text = m_forecast.Notes;
        }

        private void SaveForecast()
        {
            m_forecast.CashflowID = SDE.Text;
            m_forecast.CashflowDescription = m_description.Text;
            m_forecast.Notes = m_notes.Text;
            using (DbOperationContext operation = CashFlowDLO.Instance.GetDbOperationContext(true))
            {
                EntityDHO dho = m_forecast;
                CashFlowDLO.Instance.Save(ref dho, operation);
            }
            m_forecast.IsUnchanged = true;
        }
    }
}
