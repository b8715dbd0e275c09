using System;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.UI;
using Xunit;

namespace Collaboration
{
    // The idle timer the host starts when a shared session's lock is let go (071's
    // StartSageDriveIdleTimer): when it runs out (the machine's Sage Drive idle setting, one minute
    // when unset) the program's session is told to close and reopen the company.
    [Collection("SharedCompany")]
    public class ExpiryTests
    {
        private readonly SharedCompany m_company;

        public ExpiryTests(SharedCompany company)
        {
            m_company = company;
        }

        [Fact]
        public void ExpiredSessionClosesTheCompany()
        {
            using (var main = new Form())
            {
                ApplicationSession.SetMainWindowHandle((int)main.Handle);
                GlobalOptions.Instance.StandardOptions.RecordChangedWarning = true;

                DateTime started = DateTime.Now;
                CollaborationExpiry.Instance.Start();
                Assert.True(m_company.BackOffice.IsExpiryTimerActive());
                while (GlobalOptions.Instance.StandardOptions.RecordChangedWarning && DateTime.Now < started.AddSeconds(75))
                    Thread.Sleep(500);

                // The session drops the record-changed prompt before it posts the close.
                Assert.False(GlobalOptions.Instance.StandardOptions.RecordChangedWarning);
                Assert.True(DateTime.Now - started >= TimeSpan.FromSeconds(59));
                Assert.False(m_company.BackOffice.IsExpiryTimerActive());
            }
        }
    }
}
