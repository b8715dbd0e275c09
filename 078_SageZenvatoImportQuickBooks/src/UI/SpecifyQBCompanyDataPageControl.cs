/*
 * Lets the user choose which QuickBooks data to convert: all lists and all transactions, all lists
 * plus transactions from a chosen date, or selected lists only. The radio-button handlers enable
 * either the date picker or the list panel. The checkbox handlers keep "All lists" in step with
 * the five individual lists and make Jobs depend on Customers. Changes to the picker's value or
 * enabled state are passed on to TransactionFromDateChanged subscribers, and DataSelected turns
 * the checked radio button into a QBDataSelection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Sage.Zenvato.Import.QuickBooks.UI.ConversionWizard;
using Sage.Zenvato.Import.QuickBooks;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI;

[DesignTimeVisible(false)]
public class SpecifyQBCompanyDataPageControl : BasePageControl, ISpecifyQBData
{
	/// <summary>
	/// Holds the subscribers added and removed through the event accessors below;
	/// OnTransactionFromDateChanged invokes it.
	/// </summary>
	private SafeDelegate m_transactionFromDateChanged;

	private IContainer components;

	private Panel pnlSelectLists;

	private CheckBox chkJobs;

	private CheckBox chkInventory;

	private CheckBox chkEmployees;

	private CheckBox chkVendors;

	private CheckBox chkCustomers;

	private CheckBox chkAllLists;

	private Label lblContent59;

	private Label lblContent55;

	private ZenvatoDateTimePicker m_transactionsFrom;

	private ZenvatoRadioButton rdoListsOnly;

	private ZenvatoRadioButton rdoAllListsSomeTransactions;

	private ZenvatoRadioButton rdoAllListsTransactions;

	private ZenvatoLabel lblContent57;

	private PictureBox pboOpenCompanyNote;

	private Label label2;

	private Label label4;

	private Label label3;

	public event EventHandler TransactionFromDateChanged
	{
		add
		{
			m_transactionFromDateChanged = SafeDelegate.CombineUnique(m_transactionFromDateChanged, value);
		}
		remove
		{
			m_transactionFromDateChanged = SafeDelegate.Remove(m_transactionFromDateChanged, value);
		}
	}

	/// <summary>
	/// The two transaction options are tested in order, and anything else falls through to
	/// ListsOnly, which is the case when rdoListsOnly is checked.
	/// </summary>
	public QBDataSelection DataSelected
	{
		get
		{
			if (rdoAllListsTransactions.Checked)
			{
				return QBDataSelection.All;
			}
			if (rdoAllListsSomeTransactions.Checked)
			{
				return QBDataSelection.ListsAndTransactions;
			}
			return QBDataSelection.ListsOnly;
		}
	}

	public ZenvatoDateTimePicker TransactionsFrom => m_transactionsFrom;

	public CheckBox CustomersCheckBox => chkCustomers;

	public CheckBox VendorsCheckBox => chkVendors;

	public CheckBox EmployeesCheckBox => chkEmployees;

	public CheckBox InventoryItemsCheckBox => chkInventory;

	public CheckBox JobsCheckBox => chkJobs;

	public SpecifyQBCompanyDataPageControl()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Acts only when this button becomes checked; turning off the other options is left to the
	/// handler of whichever button is checked next.
	/// </summary>
	private void rdoAllListsTransactions_CheckedChanged(object sender, EventArgs e)
	{
		if (rdoAllListsTransactions.Checked)
		{
			m_transactionsFrom.Enabled = false;
			pnlSelectLists.Enabled = false;
		}
	}

	private void rdoAllListsSomeTransactions_CheckedChanged(object sender, EventArgs e)
	{
		if (rdoAllListsSomeTransactions.Checked)
		{
			m_transactionsFrom.Enabled = true;
			pnlSelectLists.Enabled = false;
		}
		else
		{
			// Leaving the some-transactions option clears the from-date, so a date picked earlier
			// is not kept under another choice.
			m_transactionsFrom.NullableValue = null;
		}
	}

	private void rdoListsOnly_CheckedChanged(object sender, EventArgs e)
	{
		if (rdoListsOnly.Checked)
		{
			pnlSelectLists.Enabled = true;
			m_transactionsFrom.Enabled = false;
			// Entering lists-only always starts with every list selected, whatever was chosen
			// before.
			chkAllLists.Checked = true;
			chkCustomers.Checked = true;
			chkEmployees.Checked = true;
			chkInventory.Checked = true;
			chkJobs.Checked = true;
			chkVendors.Checked = true;
		}
	}

	private void chkAllLists_CheckedChanged(object sender, EventArgs e)
	{
		// Only checking All propagates to the other boxes; unchecking it leaves the individual
		// lists as they are.
		if (chkAllLists.Checked)
		{
			chkCustomers.Checked = true;
			chkEmployees.Checked = true;
			chkInventory.Checked = true;
			chkJobs.Checked = true;
			chkVendors.Checked = true;
		}
	}

	private void chkJobs_CheckedChanged(object sender, EventArgs e)
	{
		// Jobs needs Customers. For example, checking Jobs while Customers is off turns Customers
		// on, and its own handler then runs as well.
		if (chkJobs.Checked)
		{
			chkCustomers.Checked = true;
		}
		// All lists is checked exactly when all five individual lists are checked; each individual
		// handler repeats this test after its own change.
		if (chkVendors.Checked && chkCustomers.Checked && chkEmployees.Checked && chkInventory.Checked && chkJobs.Checked)
		{
			chkAllLists.Checked = true;
		}
		else
		{
			chkAllLists.Checked = false;
		}
	}

	private void chkCustomers_CheckedChanged(object sender, EventArgs e)
	{
		// Unchecking Customers also unchecks Jobs, which keeps the same Jobs-needs-Customers rule
		// from the other side.
		if (chkJobs.Checked && !chkCustomers.Checked)
		{
			chkJobs.Checked = false;
		}
		if (chkVendors.Checked && chkCustomers.Checked && chkEmployees.Checked && chkInventory.Checked && chkJobs.Checked)
		{
			chkAllLists.Checked = true;
		}
		else
		{
			chkAllLists.Checked = false;
		}
	}

	private void chkVendors_CheckedChanged(object sender, EventArgs e)
	{
		if (chkVendors.Checked && chkCustomers.Checked && chkEmployees.Checked && chkInventory.Checked && chkJobs.Checked)
		{
			chkAllLists.Checked = true;
		}
		else
		{
			chkAllLists.Checked = false;
		}
	}

	private void chkEmployees_CheckedChanged(object sender, EventArgs e)
	{
		if (chkVendors.Checked && chkCustomers.Checked && chkEmployees.Checked && chkInventory.Checked && chkJobs.Checked)
		{
			chkAllLists.Checked = true;
		}
		else
		{
			chkAllLists.Checked = false;
		}
	}

	private void chkInventory_CheckedChanged(object sender, EventArgs e)
	{
		if (chkVendors.Checked && chkCustomers.Checked && chkEmployees.Checked && chkInventory.Checked && chkJobs.Checked)
		{
			chkAllLists.Checked = true;
		}
		else
		{
			chkAllLists.Checked = false;
		}
	}

	private void m_transactionsFrom_NullableValueChanged(object sender, EventArgs e)
	{
		OnTransactionFromDateChanged(new EventArgs());
	}

	/// <summary>
	/// Enabled changes notify too, so subscribers also hear when the picker is switched on or off
	/// by the radio buttons.
	/// </summary>
	private void m_transactionsFrom_EnabledChanged(object sender, EventArgs e)
	{
		OnTransactionFromDateChanged(new EventArgs());
	}

	protected virtual void OnTransactionFromDateChanged(EventArgs args)
	{
		// The sender and args are passed as an object array, and nothing is called when there are
		// no subscribers.
		m_transactionFromDateChanged?.Invoke(new object[] { this, args });
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Starts with "All lists and all transactions" checked and both the list panel and the date
	/// picker disabled, which matches what rdoAllListsTransactions_CheckedChanged sets.
	/// </summary>
	private void InitializeComponent()
	{
		EmbeddedHelpTextProvider embeddedHelpTextProvider = new EmbeddedHelpTextProvider();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SpecifyQBCompanyDataPageControl));
		pnlSelectLists = new Panel();
		chkJobs = new CheckBox();
		chkInventory = new CheckBox();
		chkEmployees = new CheckBox();
		chkVendors = new CheckBox();
		chkCustomers = new CheckBox();
		chkAllLists = new CheckBox();
		lblContent59 = new Label();
		lblContent55 = new Label();
		m_transactionsFrom = new ZenvatoDateTimePicker();
		rdoListsOnly = new ZenvatoRadioButton();
		rdoAllListsSomeTransactions = new ZenvatoRadioButton();
		rdoAllListsTransactions = new ZenvatoRadioButton();
		lblContent57 = new ZenvatoLabel();
		pboOpenCompanyNote = new PictureBox();
		label2 = new Label();
		label3 = new Label();
		label4 = new Label();
		pnlSelectLists.SuspendLayout();
		((ISupportInitialize)pboOpenCompanyNote).BeginInit();
		SuspendLayout();
		m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider;
		m_toolTipCtrlrEmbeddedHelp.Parent = this;
		pnlSelectLists.Controls.Add(chkJobs);
		pnlSelectLists.Controls.Add(chkInventory);
		pnlSelectLists.Controls.Add(chkEmployees);
		pnlSelectLists.Controls.Add(chkVendors);
		pnlSelectLists.Controls.Add(chkCustomers);
		pnlSelectLists.Controls.Add(chkAllLists);
		pnlSelectLists.Controls.Add(lblContent59);
		pnlSelectLists.Enabled = false;
		pnlSelectLists.Location = new Point(107, 152);
		pnlSelectLists.Name = "pnlSelectLists";
		pnlSelectLists.Size = new Size(427, 116);
		pnlSelectLists.TabIndex = 80;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(pnlSelectLists, null);
		chkJobs.AutoSize = true;
		chkJobs.Location = new Point(199, 63);
		chkJobs.Name = "chkJobs";
		chkJobs.Size = new Size(59, 17);
		chkJobs.TabIndex = 75;
		chkJobs.Text = "Job list";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkJobs, null);
		chkJobs.UseVisualStyleBackColor = true;
		chkJobs.CheckedChanged += chkJobs_CheckedChanged;
		chkInventory.AutoSize = true;
		chkInventory.Location = new Point(91, 84);
		chkInventory.Name = "chkInventory";
		chkInventory.Size = new Size(90, 17);
		chkInventory.TabIndex = 74;
		chkInventory.Text = "Inventory list";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkInventory, null);
		chkInventory.UseVisualStyleBackColor = true;
		chkInventory.CheckedChanged += chkInventory_CheckedChanged;
		chkEmployees.AutoSize = true;
		chkEmployees.Location = new Point(91, 63);
		chkEmployees.Name = "chkEmployees";
		chkEmployees.Size = new Size(88, 17);
		chkEmployees.TabIndex = 72;
		chkEmployees.Text = "Employee list";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkEmployees, null);
		chkEmployees.UseVisualStyleBackColor = true;
		chkEmployees.CheckedChanged += chkEmployees_CheckedChanged;
		chkVendors.AutoSize = true;
		chkVendors.Location = new Point(91, 43);
		chkVendors.Name = "chkVendors";
		chkVendors.Size = new Size(76, 17);
		chkVendors.TabIndex = 71;
		chkVendors.Text = "Vendor list";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkVendors, null);
		chkVendors.UseVisualStyleBackColor = true;
		chkVendors.CheckedChanged += chkVendors_CheckedChanged;
		chkCustomers.AutoSize = true;
		chkCustomers.Location = new Point(199, 43);
		chkCustomers.Name = "chkCustomers";
		chkCustomers.Size = new Size(88, 17);
		chkCustomers.TabIndex = 70;
		chkCustomers.Text = "Customer list";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkCustomers, null);
		chkCustomers.UseVisualStyleBackColor = true;
		chkCustomers.CheckedChanged += chkCustomers_CheckedChanged;
		chkAllLists.AutoSize = true;
		chkAllLists.Location = new Point(15, 43);
		chkAllLists.Name = "chkAllLists";
		chkAllLists.Size = new Size(58, 17);
		chkAllLists.TabIndex = 69;
		chkAllLists.Text = "All lists";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(chkAllLists, null);
		chkAllLists.UseVisualStyleBackColor = true;
		chkAllLists.CheckedChanged += chkAllLists_CheckedChanged;
		lblContent59.AutoSize = true;
		lblContent59.Location = new Point(12, 14);
		lblContent59.Name = "lblContent59";
		lblContent59.Size = new Size(203, 13);
		lblContent59.TabIndex = 68;
		lblContent59.Text = "Select the lists you would like to convert:";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(lblContent59, null);
		lblContent55.AutoSize = true;
		lblContent55.Location = new Point(20, 16);
		lblContent55.Name = "lblContent55";
		lblContent55.Size = new Size(246, 13);
		lblContent55.TabIndex = 79;
		lblContent55.Text = "Specify the data you want to convert to Sage 50.";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(lblContent55, null);
		m_transactionsFrom.BoldedDates = new DateTime[0];
		m_transactionsFrom.CalendarFont = new Font("Tahoma", 8.25f);
		m_transactionsFrom.DefaultDropDownDate = DefaultDropDownDateType.FirstMonthOfYear;
		m_transactionsFrom.DisplayDateFormat = DateTimePickerFormat.Short;
		m_transactionsFrom.DropShadowEnabled = false;
		m_transactionsFrom.Enabled = false;
		m_transactionsFrom.Location = new Point(220, 102);
		m_transactionsFrom.MonthlyBoldedDates = new DateTime[0];
		m_transactionsFrom.Name = "m_transactionsFrom";
		m_transactionsFrom.OverridesAutomationID = null;
		m_transactionsFrom.Size = new Size(116, 20);
		m_transactionsFrom.TabIndex = 77;
		m_transactionsFrom.TabStop = false;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_transactionsFrom, null);
		m_transactionsFrom.NullableValueChanged += m_transactionsFrom_NullableValueChanged;
		m_transactionsFrom.EnabledChanged += m_transactionsFrom_EnabledChanged;
		rdoListsOnly.AutoSize = true;
		rdoListsOnly.HotSpots = new HotSpotInfo[1] { new HotSpotInfo
		{
			Color = null,
			HelpId = null,
			HoverColor = null,
			ID = null,
			Type = Enum_HotSpotType.Text,
			Value = " Lists only, with no transactions"
		} };
		rdoListsOnly.Location = new Point(87, 131);
		rdoListsOnly.Name = "rdoListsOnly";
		rdoListsOnly.Size = new Size(176, 17);
		rdoListsOnly.StatusString = null;
		rdoListsOnly.TabIndex = 73;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(rdoListsOnly, null);
		rdoListsOnly.UseVisualStyleBackColor = true;
		rdoListsOnly.CheckedChanged += rdoListsOnly_CheckedChanged;
		rdoAllListsSomeTransactions.AutoSize = true;
		rdoAllListsSomeTransactions.HotSpots = new HotSpotInfo[1] { new HotSpotInfo
		{
			Color = null,
			HelpId = null,
			HoverColor = null,
			ID = null,
			Type = Enum_HotSpotType.Text,
			Value = " All lists and some transactions"
		} };
		rdoAllListsSomeTransactions.Location = new Point(87, 80);
		rdoAllListsSomeTransactions.Name = "rdoAllListsSomeTransactions";
		rdoAllListsSomeTransactions.Size = new Size(171, 17);
		rdoAllListsSomeTransactions.StatusString = null;
		rdoAllListsSomeTransactions.TabIndex = 72;
		rdoAllListsSomeTransactions.TabStop = true;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(rdoAllListsSomeTransactions, null);
		rdoAllListsSomeTransactions.UseVisualStyleBackColor = true;
		rdoAllListsSomeTransactions.CheckedChanged += rdoAllListsSomeTransactions_CheckedChanged;
		rdoAllListsTransactions.AutoSize = true;
		rdoAllListsTransactions.Checked = true;
		rdoAllListsTransactions.HotSpots = new HotSpotInfo[3]
		{
			new HotSpotInfo
			{
				Color = null,
				HelpId = null,
				HoverColor = null,
				ID = null,
				Type = Enum_HotSpotType.Text,
				Value = " All "
			},
			new HotSpotInfo
			{
				Color = null,
				HelpId = "000024",
				HoverColor = null,
				ID = null,
				Type = Enum_HotSpotType.SolidUnderline,
				Value = "lists"
			},
			new HotSpotInfo
			{
				Color = null,
				HelpId = null,
				HoverColor = null,
				ID = null,
				Type = Enum_HotSpotType.Text,
				Value = " and all transactions"
			}
		};
		rdoAllListsTransactions.Location = new Point(87, 45);
		rdoAllListsTransactions.Name = "rdoAllListsTransactions";
		rdoAllListsTransactions.Size = new Size(156, 17);
		rdoAllListsTransactions.StatusString = null;
		rdoAllListsTransactions.TabIndex = 71;
		rdoAllListsTransactions.TabStop = true;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(rdoAllListsTransactions, null);
		rdoAllListsTransactions.UseVisualStyleBackColor = true;
		rdoAllListsTransactions.CheckedChanged += rdoAllListsTransactions_CheckedChanged;
		lblContent57.AutoSize = true;
		lblContent57.BackColor = Color.Transparent;
		lblContent57.HotSpots = new HotSpotInfo[1] { new HotSpotInfo
		{
			Color = null,
			HelpId = "000030",
			HoverColor = null,
			ID = null,
			Type = Enum_HotSpotType.SolidUnderline,
			Value = "Transactions from:"
		} };
		lblContent57.Location = new Point(121, 106);
		lblContent57.Name = "lblContent57";
		lblContent57.Size = new Size(97, 13);
		lblContent57.StatusString = null;
		lblContent57.TabIndex = 76;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(lblContent57, null);
		pboOpenCompanyNote.Image = (Image)componentResourceManager.GetObject("pboOpenCompanyNote.Image");
		pboOpenCompanyNote.Location = new Point(23, 279);
		pboOpenCompanyNote.Name = "pboOpenCompanyNote";
		pboOpenCompanyNote.Size = new Size(16, 16);
		pboOpenCompanyNote.SizeMode = PictureBoxSizeMode.AutoSize;
		pboOpenCompanyNote.TabIndex = 82;
		pboOpenCompanyNote.TabStop = false;
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(pboOpenCompanyNote, null);
		label2.AutoSize = true;
		label2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		label2.Location = new Point(45, 279);
		label2.Name = "label2";
		label2.Size = new Size(193, 13);
		label2.TabIndex = 83;
		label2.Text = "Important note for payroll users:";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(label2, null);
		label3.AutoSize = true;
		label3.Location = new Point(244, 279);
		label3.Name = "label3";
		label3.Size = new Size(339, 13);
		label3.TabIndex = 84;
		label3.Text = "Only employee information, such as name and address, is converted.";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(label3, null);
		label4.AutoSize = true;
		label4.Location = new Point(45, 292);
		label4.Name = "label4";
		label4.Size = new Size(521, 26);
		label4.TabIndex = 85;
		label4.Text = "Pay rates, deductions, and year-to-date earnings are not converted. You can enter these once conversion\r\nis complete.";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(label4, null);
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		Controls.Add(label4);
		Controls.Add(label3);
		Controls.Add(label2);
		Controls.Add(pboOpenCompanyNote);
		Controls.Add(lblContent57);
		Controls.Add(lblContent55);
		Controls.Add(pnlSelectLists);
		Controls.Add(rdoAllListsTransactions);
		Controls.Add(m_transactionsFrom);
		Controls.Add(rdoListsOnly);
		Controls.Add(rdoAllListsSomeTransactions);
		Name = "SpecifyQBCompanyDataPageControl";
		m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
		base.Controls.SetChildIndex(rdoAllListsSomeTransactions, 0);
		base.Controls.SetChildIndex(rdoListsOnly, 0);
		base.Controls.SetChildIndex(m_transactionsFrom, 0);
		base.Controls.SetChildIndex(rdoAllListsTransactions, 0);
		base.Controls.SetChildIndex(pnlSelectLists, 0);
		base.Controls.SetChildIndex(lblContent55, 0);
		base.Controls.SetChildIndex(lblContent57, 0);
		base.Controls.SetChildIndex(pboOpenCompanyNote, 0);
		base.Controls.SetChildIndex(label2, 0);
		base.Controls.SetChildIndex(label3, 0);
		base.Controls.SetChildIndex(label4, 0);
		pnlSelectLists.ResumeLayout(false);
		pnlSelectLists.PerformLayout();
		((ISupportInitialize)pboOpenCompanyNote).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
