using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.UI.Tests
{
    /// <summary>A business object written as the framework's are: validation attributes on its properties.</summary>
    public sealed class Vendor : ValidatingComponent
    {
        string m_name;
        decimal m_creditLimit;

        [ValidateStringLength(MinLength = 1, MaxLength = 10)]
        public string Name
        {
            get { return m_name; }
            set { if (m_name != value) { PrePropertySet("Name", m_name, value); m_name = value; PostPropertySet("Name", value); } }
        }

        [ValidateDecimalRange(0, 5000)]
        public decimal CreditLimit
        {
            get { return m_creditLimit; }
            set { if (m_creditLimit != value) { PrePropertySet("CreditLimit", m_creditLimit, value); m_creditLimit = value; PostPropertySet("CreditLimit", value); } }
        }

        public override object Clone() { return MemberwiseClone(); }
    }

    public class BindingAgentTests
    {
        static bool Type(Control box, Control other, string text)
        {
            box.Focus();
            Application.DoEvents();
            box.Text = text;
            other.Focus();
            Application.DoEvents();
            return !box.Focused;
        }

        [Fact]
        public void BaseFormBindsAnEntityToControlsAndReportsAValidationProblem()
        {
            Thread.CurrentThread.CurrentCulture = Application.CurrentCulture = new CultureInfo("en-US");
            var vendor = new Vendor { Name = "Acme", CreditLimit = 1000m };
            var name = new SageTextBox();
            var limit = new SageDecimalEdit { Top = 30 };
            var ok = new Button { Top = 60 };
            var failures = new List<ValidationProblem>();
            using (var form = new BaseForm())
            {
                form.Controls.AddRange(new Control[] { name, limit, ok });
                form.MyBindingAgent.AddControlMapping(name, "Text", vendor, "Name");
                form.MyBindingAgent.AddControlMapping(limit, "Value", vendor, "CreditLimit");
                form.MyBindingAgent.ValidationFailure += (s, e) => failures.Add(e.Validation);
                form.Show();
                Application.DoEvents();

                // Showing the form pulls the entity's values into the controls.
                Assert.Equal("Acme", name.Text);
                Assert.Equal(1000m, limit.Value);

                // A valid entry is pushed into the entity when the control is left.
                Assert.True(Type(name, ok, "Globex"));
                Assert.Equal("Globex", vendor.Name);

                // An entry the entity's rules refuse keeps the focus, is reported and is not stored.
                Assert.False(Type(limit, ok, "6000"));
                Assert.Equal(1000m, vendor.CreditLimit);
                ValidationProblem problem = Assert.Single(failures);
                Assert.Equal("CreditLimit", problem.PropertyName);
                Assert.True(problem.HadAnError);
                Assert.True(Type(limit, ok, "4000"));
                Assert.Equal(4000m, vendor.CreditLimit);

                Assert.False(Type(name, ok, "A name far too long"));
                Assert.Equal("Globex", vendor.Name);
                Assert.Equal(2, failures.Count);
                Assert.Equal("Name", failures[1].PropertyName);

                // A change made to the entity reaches its control.
                name.Text = "Globex";
                ok.Focus();
                Application.DoEvents();
                vendor.CreditLimit = 2500m;
                Assert.Equal(2500m, limit.Value);
            }
        }

        [Fact]
        public void AControlThatRefusesTheEntitysValueStillPushesTheNextEntry()
        {
            var vendor = new Vendor { Name = "Acme", CreditLimit = 1000m };
            var limit = new NumericUpDown { Maximum = 3000 };
            var ok = new Button { Top = 60 };
            using (var form = new BaseForm())
            {
                form.Controls.AddRange(new Control[] { limit, ok });
                form.MyBindingAgent.AddControlMapping(limit, "Value", vendor, "CreditLimit", ValidateAndPushEvent.Validating);
                form.Show();
                Application.DoEvents();
                Assert.Equal(1000m, limit.Value);

                // The entity takes a value above the control's maximum, which the control refuses.
                Assert.NotNull(Record.Exception(() => vendor.CreditLimit = 4000m));

                // The user's next entry in that control still reaches the entity.
                limit.Focus();
                Application.DoEvents();
                limit.Value = 200m;
                ok.Focus();
                Application.DoEvents();
                Assert.Equal(200m, vendor.CreditLimit);
            }
        }
    }
}
