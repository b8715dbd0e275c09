using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.UI.Tests
{
    public class ViewStateTests
    {
        /// <summary>A form keeping its placement where the application's forms keep theirs (here: in memory).</summary>
        sealed class PlacedForm : BaseForm
        {
            public ViewState Stored;
            protected override ViewState LoadViewState() { return Stored; }
            protected override void SaveViewState(ViewState state) { Stored = state; }
        }

        [Fact]
        public void BaseFormRestoresItsSavedPlacementAndSavesItOnClosing()
        {
            var form = new PlacedForm { StartPosition = FormStartPosition.Manual, Text = "Vendors" };
            form.Stored = new ViewState("Vendors", new Rectangle(100, 120, 400, 300), FormWindowState.Normal);
            bool aboutToClose = false;
            form.FormAboutToClose += sender => aboutToClose = form.IsClosing;
            form.Show();
            Application.DoEvents();
            Assert.Equal(new Size(400, 300), form.DesktopBounds.Size);

            form.Size = new Size(500, 350);
            form.Close();
            Application.DoEvents();
            Assert.True(aboutToClose);
            Assert.Equal("Vendors", form.Stored.Name);
            Assert.Equal(new Size(500, 350), form.Stored.BoundingRect.Size);
        }
    }
}
