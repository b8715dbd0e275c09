using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.FilterOptions;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Xunit;

public class ControlsTests
{
    internal static object Field(object o, string name)
    {
        FieldInfo f = null;
        for (Type t = o.GetType(); f == null && t != null; t = t.BaseType)
            f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        return f.GetValue(o);
    }

    internal static void Call(object o, string name, params object[] args)
    {
        Type t = o.GetType();
        MethodInfo m = null;
        for (; m == null && t != null; t = t.BaseType)
            m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        m.Invoke(o, args);
    }

    // The range panel reports the operator the user picks, then the From value typed (its old
    // and new text); entering the box again changes no operator, and leaving it unchanged
    // reports nothing.
    [Fact]
    public void RangeFilterPanelReportsTheOperatorAndTheTypedValue()
    {
        var panel = new AllRangeFilterText();
        ((IInitializable)panel).Initialize();
        var ops = new List<FilterChangedArguments>();
        var values = new List<FilterChangedArguments>();
        panel.FilterOperationChanged += a => ops.Add(a);
        panel.FilterValueChanged += a => values.Add(a);

        ((RadioButton)Field(panel, "m_radio_Range")).Checked = true;
        var from = (TextBox)Field(panel, "m_txtbox_From");
        Call(panel, "m_txtbox_Range_Enter", from, EventArgs.Empty);
        Assert.Equal(eFilterOperator.RecordRange, panel.SelectedOperation);
        var op = Assert.Single(ops);
        Assert.Equal(eFilterOperator.RecordAll, op.OriginalOperation);
        Assert.Equal(eFilterOperator.RecordRange, op.NewOperation);

        from.Text = "A100";
        Call(panel, "m_txtbox_From_Leave", from, EventArgs.Empty);
        var v = Assert.Single(values);
        Assert.Equal(eFilterOperator.RecordRange, v.NewOperation);
        Assert.Equal("", v.OriginalValue1);
        Assert.Equal("A100", v.NewValue1);
        Assert.Equal("A100", panel.FromText);

        Call(panel, "m_txtbox_Range_Enter", from, EventArgs.Empty);
        Call(panel, "m_txtbox_From_Leave", from, EventArgs.Empty);
        Assert.Single(values);
    }

    // A click on an entry's text selects it and raises the pane's commands; a disabled entry
    // ignores the click.
    [Fact]
    public void NavigationPaneSelectsTheClickedEntryAndIgnoresADisabledOne()
    {
        var def = new NavigationListDefinition();
        def.Initialize();
        def.Nodes.Add(new NodeDefinition { Text = "Company", Value = 1, Enabled = true, Available = true });
        def.Nodes.Add(new NodeDefinition { Text = "Accounts", Value = 2, Enabled = true, Available = true });
        def.Nodes.Add(new NodeDefinition { Text = "Taxes", Value = 3, Enabled = false, Available = true });
        var view = new NavigationListView();
        view.SetListFromDefinition(def);
        var selected = new List<int>();
        var clicked = new List<int>();
        view.NodeSelected += a => selected.Add(a.Node.Value);
        view.TextClicked += a => clicked.Add(a.Node.Value);

        Call(Field(view.FindNode(2), "m_label_Text"), "OnClick", EventArgs.Empty);
        Assert.Equal(new[] { 2 }, selected);
        Assert.Equal(new[] { 2 }, clicked);
        Assert.Equal(2, view.SelectedNode.Node.Value);

        Call(Field(view.FindNode(3), "m_label_Text"), "OnClick", EventArgs.Empty);
        Assert.Equal(new[] { 2 }, selected);
        Assert.Equal(2, view.SelectedNode.Node.Value);
    }

    // Next and Back on a pane where nothing is selected yet select nothing.
    [Fact]
    public void NavigationPaneMovesNowhereBeforeAnEntryIsSelected()
    {
        var def = new NavigationListDefinition();
        def.Initialize();
        def.Nodes.Add(new NodeDefinition { Text = "Company", Value = 1, Enabled = true, Available = true });
        def.Nodes.Add(new NodeDefinition { Text = "Accounts", Value = 2, Enabled = true, Available = true });
        var view = new NavigationListView();
        view.SetListFromDefinition(def);

        view.SelectNextNode();
        view.SelectPreviousNode();
        Assert.Null(view.SelectedNode);
    }

    // Decimal hours are read the same under a culture whose decimal separator is a comma.
    [Fact]
    public void TimeSpanParserReadsDecimalHoursUnderACommaCulture()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var hours = new ZenvatoTimeSpanParser().Parse("1.25", new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTimeSpanFormatProvider());
            Assert.Equal(new TimeSpan(1, 15, 0), hours);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    // The grid's text editors take text before a grid hosts them.
    [Fact]
    public void GridTextEditorsTakeTextBeforeAGridHostsThem()
    {
        using (var box = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridTextboxControl())
        {
            box.Text = "A100";
            Assert.True(box.EditingControlValueChanged);
        }
        using (var rich = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridRichTextboxControl())
        {
            rich.Text = "A100";
            Assert.True(rich.EditingControlValueChanged);
        }
    }

    // Deleting the list's last item takes its row out of the look-up grid.
    [Fact]
    public void VirtualGridDropsTheRowOfTheDeletedLastItem()
    {
        using (var grid = new DataGridView { AllowUserToAddRows = false })
        {
            grid.Columns.Add("ID", "ID");
            var list = new Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<string> { "ABNEY", "CLINE", "DORN" };
            var controller = new VirtualGridController(grid);
            controller.DataSource = list;
            Assert.Equal(3, grid.Rows.Count);

            list.RemoveAt(2);
            Assert.Equal(2, grid.Rows.Count);
        }
    }

    // A number is found in the column that the list was sorted by (2, 9, 10 in numeric order).
    [Fact]
    public void VirtualGridFindsANumberInTheColumnItIsSortedBy()
    {
        using (var grid = new DataGridView { AllowUserToAddRows = false })
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "N", DataPropertyName = "Item1" });
            var controller = new VirtualGridController(grid);
            controller.DataSource = new Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<Tuple<int>> { Tuple.Create(10), Tuple.Create(2), Tuple.Create(9) };
            controller.Sort("N", "N", SortOrder.Ascending);
            int row;
            Assert.Equal(10, controller.Find("N", 0, 10, false, out row));
            Assert.Equal(2, row);
        }
    }

    // Moving the look-up list's current row tells a handler of its row-changed event.
    [Fact]
    public void LookupListTellsItsHandlerOfARowChange()
    {
        using (var list = new VirtualSDEList())
        {
            list.Columns.Add("ID", "ID");
            list.DataSource = new Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<string> { "ABNEY", "CLINE" };
            int changed = 0;
            list.CurrentRowChanged += (s, e) => changed++;
            list.CurrentRowIndex = 1;
            Assert.NotEqual(0, changed);
        }
    }

    // Selecting a tab too wide for the tab strip scrolls the strip to start at that tab. The
    // strip runs on a thread of its own, so that a hang fails the test.
    [Fact]
    public void TabStripScrollsToATabTooWideToFit()
    {
        object first = null;
        var thread = new System.Threading.Thread(() =>
        {
            using (var form = new Form { Width = 400, Height = 300 })
            {
                var tabs = new MetroTabControl { Width = 300, Height = 200 };
                for (int i = 0; i < 12; i++)
                    tabs.TabPages.Add("T" + i);
                tabs.TabPages.Add(new string('W', 80));
                form.Controls.Add(tabs);
                form.Show();
                Application.DoEvents();

                tabs.SelectedIndex = 12;
                first = typeof(MetroTabControl).GetProperty("FirstVisibleTab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tabs);
            }
        });
        thread.IsBackground = true;
        thread.Start();
        Assert.True(thread.Join(20000));
        Assert.Equal(12, first);
    }

    // A grid whose columns need three bands of a page's width prints three pages, each band once.
    [Fact]
    public void GridPrintsEachBandOfColumnsOnce()
    {
        using (var form = new Form())
        using (var page = new System.Drawing.Bitmap(850, 1100))
        using (var graphics = System.Drawing.Graphics.FromImage(page))
        {
            var grid = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
            form.Controls.Add(grid);
            form.Show();
            int inch;
            using (var screen = grid.CreateGraphics())
                inch = (int)screen.DpiX;
            for (int i = 0; i < 6; i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "C" + i, HeaderText = "C" + i, Width = inch, DefaultCellStyle = { Font = grid.Font } });
            grid.Rows.Add("10200", "Checking", "40000", "Sales", "50000", "Cost");
            Call(grid, "InitializePrint");
            var doc = (Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridPrint)grid.GetType()
                .GetProperty("PrintDoc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
            doc.StartRange = new Sage.Zenvato.UI.Controls.RalnefenGridView.RowColumn(0, 0);
            doc.EndRange = new Sage.Zenvato.UI.Controls.RalnefenGridView.RowColumn(0, 5);
            Call(doc, "OnBeginPrint", new System.Drawing.Printing.PrintEventArgs());

            // Two columns of an inch each fit in margins two and a half inches wide.
            var margins = new System.Drawing.Rectangle(0, 0, 250, 1000);
            int pages = 0;
            System.Drawing.Printing.PrintPageEventArgs e;
            do
            {
                e = new System.Drawing.Printing.PrintPageEventArgs(graphics, margins, new System.Drawing.Rectangle(0, 0, 850, 1100), null);
                Call(grid, "PrintDoc_PrintPage", doc, e);
                pages++;
            } while (e.HasMorePages && pages < 10);
            Assert.Equal(3, pages);
        }
    }

    // What a Paint handler draws stays on top of the panels' borders and backgrounds.
    [Fact]
    public void PanelsKeepWhatAPaintHandlerDraws()
    {
        var bordered = new StackedBorderPanel { BorderDefs = new[] { new StackedBorderPanelBorderDef(System.Drawing.Color.Blue, 3) } };
        var gradient = new VerticalGradientPanel { GradientPanels = new[] { new GradientPanelSection() } };
        foreach (Control panel in new Control[] { bordered, gradient })
        using (var page = new System.Drawing.Bitmap(100, 60))
        using (var graphics = System.Drawing.Graphics.FromImage(page))
        {
            panel.Size = page.Size;
            panel.BackColor = System.Drawing.Color.White;
            panel.Paint += (s, e) => e.Graphics.FillRectangle(System.Drawing.Brushes.Red, 0, 0, 100, 60);
            Call(panel, "OnPaint", new PaintEventArgs(graphics, panel.ClientRectangle));
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), page.GetPixel(50, 30).ToArgb());
            panel.Dispose();
        }
    }

    // Back from a page opened directly (not by Next) steps over a disabled page before it.
    [Fact]
    public void BackFromAPageOpenedDirectlySkipsADisabledPage()
    {
        using (var form = new Form())
        {
            var wizard = new Wizard();
            form.Controls.Add(wizard);
            wizard.ButtonLayout = ButtonLayout.PrevNext;
            for (int i = 0; i < 3; i++)
                wizard.Pages.Add(new WizardPage());
            wizard.Pages[1].Enabled = false;
            wizard.Index = 2;
            wizard.OnWizardButtonClick += (s, e) => { };

            Call(wizard, "Wizard_ButtonClicked", wizard.Button1, EventArgs.Empty);
            Assert.Equal(0, wizard.Index);
        }
    }
}

// A company database of its own (050's schema script) with three customers.
public sealed class AutoFillCompany
{
    public const string Server = "127.0.0.1", Database = "zv_009_autofill", DbUser = "master", DbPassword = "<database-password>";

    public AutoFillCompany()
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()), c))
                cmd.ExecuteNonQuery();
            using (var cmd = new NpgsqlCommand(
                "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', '127.0.0.1', '" + Database + "');" +
                "INSERT INTO customers (guid, customerid, customer_bill_name, customerisinactive) VALUES ('\\x00000000000000000000000000000001', 'ARCHER', 'Archer Nursery', 0), ('\\x00000000000000000000000000000002', 'BAKER', 'Baker Farms', 1), ('\\x00000000000000000000000000000003', 'ALDRED', 'Aldred Homes', 0);" +
                "INSERT INTO chart (guid, accountid, accountdescription, accounttype) VALUES ('\\x00000000000000000000000000000011', '10200', 'Regular Checking Account', 0), ('\\x00000000000000000000000000000012', '40000', 'Sales', 21);" +
                "INSERT INTO vendors (guid, vendorid, name) VALUES ('\\x00000000000000000000000000000021', 'ABNEY', 'Abney and Son Contractors'), ('\\x00000000000000000000000000000022', 'CLINE', 'Cline Construction');" +
                "INSERT INTO lineitem (guid, itemid, itemdescription) VALUES ('\\x00000000000000000000000000000031', 'RAKE', 'Leaf rake, bamboo'), ('\\x00000000000000000000000000000032', 'HOSE', 'Garden hose, 50 ft')", c))
                cmd.ExecuteNonQuery();
        }
        CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
        CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        if (!CompanyContext.Instance.CompanyIsOpen)
            CompanyContext.Instance.OpenCompany();
    }

    private static string Script()
    {
        for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "company.sql");
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException("company.sql");
    }
}

public class AutoFillTests : IClassFixture<AutoFillCompany>
{
    // The customer look-up: a typed ID is taken as the stored record, a word of the name finds
    // the customer in the drop list, and an unknown ID is a new entry, not a pick.
    [Fact]
    public void CustomerLookupPicksByIdAndByNameAndTakesAnUnknownIdAsNew()
    {
        using (var form = new Form())
        {
            var box = new CustomerSDEControl();
            form.Controls.Add(box);
            form.Show();
            Application.DoEvents();
            int picked = 0, added = 0;
            box.SelectionChangeCommitted += delegate { picked++; };
            box.NewEntryCommitted += delegate { added++; };

            box.Text = "ARCHER";
            box.Modified = true;
            ControlsTests.Call(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(1, picked);
            Assert.Equal("ARCHER", box.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));

            var list = ControlsTests.Field(box, "m_list");
            list.GetType().GetProperty("SearchString", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, "Nursery");
            Assert.Equal("ARCHER", ((VirtualSDEList)list).CurrentRowValue);

            box.Text = "NOBODY";
            box.Modified = true;
            ControlsTests.Call(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(1, picked);
            Assert.Equal(1, added);
        }
    }

    // The auto-fill box lists the company's active customer IDs in order, and the name source
    // lists the names of every customer.
    [Fact]
    public void AutoFillBoxListsTheActiveCustomersOfTheCompany()
    {
        var box = new ZenvatoAutoFillComboBox();
        box.AutoFillSource = AutoFillQueryManager.AutoFillSourceType.CustomerActive;
        box.ForceLoadData();
        Assert.Equal(new[] { "ALDRED", "ARCHER" }, box.AutoFillDataSource.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());

        DataTable names = new AutoFillQueryManager(AutoFillQueryManager.AutoFillSourceType.CustomerName).AutoFill();
        Assert.Equal(new[] { "Aldred Homes", "Archer Nursery", "Baker Farms" }, names.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
    }

    // Types an ID into a look-up and leaves it: how many picks and new entries it committed.
    static int[] Commit(EntitySDE box, string text)
    {
        int picked = 0, added = 0;
        EventHandler p = delegate { picked++; }, a = delegate { added++; };
        box.SelectionChangeCommitted += p;
        box.NewEntryCommitted += a;
        box.Text = text;
        box.Modified = true;
        ControlsTests.Call(box, "OnLeave", EventArgs.Empty);
        box.SelectionChangeCommitted -= p;
        box.NewEntryCommitted -= a;
        return new[] { picked, added };
    }

    static string FindByName(EntitySDE box, string word)
    {
        var list = ControlsTests.Field(box, "m_list");
        list.GetType().GetProperty("SearchString", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, word);
        return ((VirtualSDEList)list).CurrentRowValue;
    }

    // The account, vendor and item look-ups: a stored ID is picked, a word of the name finds the
    // record in the drop list, and an unknown ID is not picked. (The item list's rows also show the
    // quantity on hand, which the native application computes and its stand-in doesn't yet: the
    // item look-up's name search waits for it.)
    [Theory]
    [InlineData(typeof(AccountSDEControl), "10200", "Checking", "NOSUCH")]
    [InlineData(typeof(VendorSDEControl), "CLINE", "Construction", "NOBODY")]
    [InlineData(typeof(InventoryItemSDEControl), "RAKE", null, "NOTHING")]
    public void LookupPicksByIdAndByNameAndRefusesAnUnknownId(Type type, string id, string word, string unknown)
    {
        using (var form = new Form())
        {
            var box = (EntitySDE)Activator.CreateInstance(type);
            form.Controls.Add(box);
            form.Show();
            Application.DoEvents();

            Assert.Equal(new[] { 1, 0 }, Commit(box, id));
            Assert.Equal(id, box.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));
            if (word != null)
                Assert.Equal(id, FindByName(box, word));
            Assert.Equal(0, Commit(box, unknown)[0]);
        }
    }

    // The auto-fill grid (the multiple-ID picker over an auto-fill list) fills its rows from the
    // company's active customers; ticking a row picks that customer.
    [Fact]
    public void AutoFillGridFillsItsRowsAndPicksTheTickedOne()
    {
        using (var form = new Form())
        {
            var selector = new MultipleIDSelector();
            form.Controls.Add(selector);
            form.Show();
            selector.GridDriver = new AutofillGridDriver(AutoFillQueryManager.AutoFillSourceType.CustomerActive);
            var grid = (DataGridView)ControlsTests.Field(selector, "dataGridView1");
            Assert.Equal(new object[] { "ALDRED", "ARCHER" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToArray());

            int changed = 0;
            selector.CheckChanged += delegate { changed++; };
            grid[0, 1].Value = true;
            Assert.Equal(1, changed);
            Assert.Equal(new object[] { "ARCHER" }, selector.CheckedItems.ToArray());
        }
    }

    // The look-up list's toolstrip: OK puts the found row into the box as a pick, New raises the
    // list's new-record command.
    [Fact]
    public void LookupToolstripTakesTheFoundRowAndRaisesNew()
    {
        using (var form = new Form())
        {
            var box = new VendorSDEControl();
            form.Controls.Add(box);
            form.Show();
            Application.DoEvents();
            var list = (VirtualSDEList)ControlsTests.Field(box, "m_list");
            int picked = 0, added = 0;
            box.SelectionChangeCommitted += delegate { picked++; };
            list.NewButtonPressed += delegate { added++; };

            FindByName(box, "Abney");
            list.Buttons["SDEOK"].PerformClick();
            Assert.Equal(1, picked);
            Assert.Equal("ABNEY", box.Text);
            list.Buttons["SDENew"].PerformClick();
            Assert.Equal(1, added);
        }
    }

    // A look-up that takes only listed IDs completes the typed start of an ID and lets the user
    // type on: "A" shows ABNEY with "BNEY" selected, a further "B" keeps "AB" and selects "NEY".
    [Fact]
    public void LookupTakingOnlyListedIdsCompletesAsTheUserTypes()
    {
        using (var form = new Form())
        {
            var box = new VendorSDEControl();
            box.ListSelectionRequired = true;
            form.Controls.Add(box);
            form.Show();
            Application.DoEvents();

            box.Text = "A";
            box.SelectionStart = 1;
            ControlsTests.Call(box, "OnKeyUp", new KeyEventArgs(Keys.A));
            Assert.Equal("ABNEY", box.Text);
            Assert.Equal(1, box.SelectionStart);
            Assert.Equal(4, box.SelectionLength);

            box.SelectedText = "B";
            ControlsTests.Call(box, "OnKeyUp", new KeyEventArgs(Keys.B));
            Assert.Equal("ABNEY", box.Text);
            Assert.Equal(2, box.SelectionStart);
            Assert.Equal(3, box.SelectionLength);
        }
    }
}
