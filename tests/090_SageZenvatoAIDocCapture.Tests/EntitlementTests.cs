using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Xunit;

namespace Sage.Zenvato.AIDocCapture.Tests
{
    // The menu entry for AI document capture: a company without the plan (the subscription stand-in answers unpaid)
    // gets the "not entitled" message and no window; nothing is set up.
    [Collection("AIDocCompany")]
    public class EntitlementTests
    {
        [Fact]
        public void WithoutThePlanOnlyTheNoPlanMessageShows()
        {
            var shown = new List<string>();
            var forms = new List<string>();
            UiThread.Run(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        forms.Add(form.GetType().Name);
                        if (form is ZenvatoMessageBoxWithLink box)
                            shown.Add(box.MessageText);
                        form.Close();
                    }
                };
                timer.Start();
                try { AIDocCaptureController.ShowAIDocCaptureUI(AIDocCaptureController.AIDocCaptureWindowID.AIDocCapture); }
                finally { timer.Stop(); }
            });
            Assert.Equal(new[] { nameof(ZenvatoMessageBoxWithLink) }, forms.Distinct());
            Assert.StartsWith(Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.NotEntitled.Message1"), Assert.Single(shown));
            Assert.False(Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureModel.IsAIDocCaptureOnboarded());
        }
    }
}
