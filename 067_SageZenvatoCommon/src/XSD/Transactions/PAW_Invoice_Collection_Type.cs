namespace Sage.Zenvato.Common.XSD.Transactions
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    [System.Xml.Serialization.XmlRootAttribute("SalesInvoices", Namespace="http://zenvato.com/schemas/SalesInvoice", IsNullable=false)]
    public class PAW_Invoice_Collection_Type
    {
        private PAW_Invoice_Type[] salesInvoicesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SalesInvoices")]
        public PAW_Invoice_Type[] SalesInvoices
        {
            get
            {
                return this.salesInvoicesField;
            }
            set
            {
                this.salesInvoicesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    public class PAW_Invoice_Type
    {
        private SalesLine[] salesLinesField;
        
        private Customer customerField;
        
        private UnbilledTicket[] unbilledTicketsField;
        
        private Reimbursable_Expense[] reimbursableExpensesField;
        
        private System.DateTime dateField;
        
        private string salesTaxCodeField;
        
        private string billToCompanyNameField;
        
        private string billToLine1Field;
        
        private string billToLine2Field;
        
        private string billToCityField;
        
        private string billToStateField;
        
        private string billToZipField;
        
        private string billToCountryField;
        
        private string shipToCompanyNameField;
        
        private string shipToLine1Field;
        
        private string shipToLine2Field;
        
        private string shipToCityField;
        
        private string shipToStateField;
        
        private string shipToZipField;
        
        private string shipToCountryField;
        
        private string accounts_Receivable_AccountField;
        
        private decimal accounts_Receivable_AmountField;
        
        private bool creditMemoTypeField;
        
        private bool creditMemoTypeFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SalesLines")]
        public SalesLine[] SalesLines {
            get {
                return this.salesLinesField;
            }
            set {
                this.salesLinesField = value;
            }
        }
        
        /// <remarks/>
        public Customer Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnbilledTickets")]
        public UnbilledTicket[] UnbilledTickets {
            get {
                return this.unbilledTicketsField;
            }
            set {
                this.unbilledTicketsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReimbursableExpenses")]
        public Reimbursable_Expense[] ReimbursableExpenses {
            get {
                return this.reimbursableExpensesField;
            }
            set {
                this.reimbursableExpensesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SalesTaxCode {
            get {
                return this.salesTaxCodeField;
            }
            set {
                this.salesTaxCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToCompanyName {
            get {
                return this.billToCompanyNameField;
            }
            set {
                this.billToCompanyNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToLine1 {
            get {
                return this.billToLine1Field;
            }
            set {
                this.billToLine1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToLine2 {
            get {
                return this.billToLine2Field;
            }
            set {
                this.billToLine2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToCity {
            get {
                return this.billToCityField;
            }
            set {
                this.billToCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToState {
            get {
                return this.billToStateField;
            }
            set {
                this.billToStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToZip {
            get {
                return this.billToZipField;
            }
            set {
                this.billToZipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BillToCountry {
            get {
                return this.billToCountryField;
            }
            set {
                this.billToCountryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToCompanyName {
            get {
                return this.shipToCompanyNameField;
            }
            set {
                this.shipToCompanyNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToLine1 {
            get {
                return this.shipToLine1Field;
            }
            set {
                this.shipToLine1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToLine2 {
            get {
                return this.shipToLine2Field;
            }
            set {
                this.shipToLine2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToCity {
            get {
                return this.shipToCityField;
            }
            set {
                this.shipToCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToState {
            get {
                return this.shipToStateField;
            }
            set {
                this.shipToStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToZip {
            get {
                return this.shipToZipField;
            }
            set {
                this.shipToZipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShipToCountry {
            get {
                return this.shipToCountryField;
            }
            set {
                this.shipToCountryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Accounts_Receivable_Account {
            get {
                return this.accounts_Receivable_AccountField;
            }
            set {
                this.accounts_Receivable_AccountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Accounts_Receivable_Amount {
            get {
                return this.accounts_Receivable_AmountField;
            }
            set {
                this.accounts_Receivable_AmountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CreditMemoType {
            get {
                return this.creditMemoTypeField;
            }
            set {
                this.creditMemoTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreditMemoTypeSpecified {
            get {
                return this.creditMemoTypeFieldSpecified;
            }
            set {
                this.creditMemoTypeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    public class SalesLine {
        
        private decimal quantityField;
        
        private string item_IDField;
        
        private int itemRecordNumberField;
        
        private bool itemRecordNumberFieldSpecified;
        
        private string item_GUIDField;
        
        private string descriptionField;
        
        private int gL_AccountField;
        
        private decimal unit_PriceField;
        
        private bool unit_PriceFieldSpecified;
        
        private int salesTaxableTypeField;
        
        private bool salesTaxableTypeFieldSpecified;
        
        private decimal amountField;
        
        private string unitOfMeasureGUIDField;
        
        private string invAcctGUIDField;
        
        private string invAcctIDField;
        
        private string cOGSAcctGUIDField;
        
        private string cOGSAcctIDField;
        
        private string job_IDField;
        
        private int jobRecordNumberField;
        
        private bool jobRecordNumberFieldSpecified;
        
        private string job_GUIDField;
        
        private string phase_IDField;
        
        private int phaseRecordNumberField;
        
        private bool phaseRecordNumberFieldSpecified;
        
        private string phase_GUIDField;
        
        private string costCode_IDField;
        
        private int costCodeRecordNumberField;
        
        private bool costCodeRecordNumberFieldSpecified;
        
        private string costCode_GUIDField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item_ID {
            get {
                return this.item_IDField;
            }
            set {
                this.item_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ItemRecordNumber {
            get {
                return this.itemRecordNumberField;
            }
            set {
                this.itemRecordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemRecordNumberSpecified {
            get {
                return this.itemRecordNumberFieldSpecified;
            }
            set {
                this.itemRecordNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item_GUID {
            get {
                return this.item_GUIDField;
            }
            set {
                this.item_GUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GL_Account {
            get {
                return this.gL_AccountField;
            }
            set {
                this.gL_AccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Unit_Price {
            get {
                return this.unit_PriceField;
            }
            set {
                this.unit_PriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Unit_PriceSpecified {
            get {
                return this.unit_PriceFieldSpecified;
            }
            set {
                this.unit_PriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SalesTaxableType {
            get {
                return this.salesTaxableTypeField;
            }
            set {
                this.salesTaxableTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SalesTaxableTypeSpecified {
            get {
                return this.salesTaxableTypeFieldSpecified;
            }
            set {
                this.salesTaxableTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UnitOfMeasureGUID {
            get {
                return this.unitOfMeasureGUIDField;
            }
            set {
                this.unitOfMeasureGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InvAcctGUID {
            get {
                return this.invAcctGUIDField;
            }
            set {
                this.invAcctGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InvAcctID {
            get {
                return this.invAcctIDField;
            }
            set {
                this.invAcctIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string COGSAcctGUID {
            get {
                return this.cOGSAcctGUIDField;
            }
            set {
                this.cOGSAcctGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string COGSAcctID {
            get {
                return this.cOGSAcctIDField;
            }
            set {
                this.cOGSAcctIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Job_ID {
            get {
                return this.job_IDField;
            }
            set {
                this.job_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int JobRecordNumber {
            get {
                return this.jobRecordNumberField;
            }
            set {
                this.jobRecordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JobRecordNumberSpecified {
            get {
                return this.jobRecordNumberFieldSpecified;
            }
            set {
                this.jobRecordNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Job_GUID {
            get {
                return this.job_GUIDField;
            }
            set {
                this.job_GUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Phase_ID {
            get {
                return this.phase_IDField;
            }
            set {
                this.phase_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PhaseRecordNumber {
            get {
                return this.phaseRecordNumberField;
            }
            set {
                this.phaseRecordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhaseRecordNumberSpecified {
            get {
                return this.phaseRecordNumberFieldSpecified;
            }
            set {
                this.phaseRecordNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Phase_GUID {
            get {
                return this.phase_GUIDField;
            }
            set {
                this.phase_GUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CostCode_ID {
            get {
                return this.costCode_IDField;
            }
            set {
                this.costCode_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CostCodeRecordNumber {
            get {
                return this.costCodeRecordNumberField;
            }
            set {
                this.costCodeRecordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CostCodeRecordNumberSpecified {
            get {
                return this.costCodeRecordNumberFieldSpecified;
            }
            set {
                this.costCodeRecordNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CostCode_GUID {
            get {
                return this.costCode_GUIDField;
            }
            set {
                this.costCode_GUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    public class Reimbursable_Expense {
        
        private int postOrderField;
        
        private bool postOrderFieldSpecified;
        
        private int rowNumberField;
        
        private bool rowNumberFieldSpecified;
        
        private int distributionLineNumberField;
        
        private bool distributionLineNumberFieldSpecified;
        
        private int lastUpdateCounterField;
        
        private bool lastUpdateCounterFieldSpecified;
        
        private string gUIDField;
        
        private int hdrLastUpdateCounterField;
        
        private bool hdrLastUpdateCounterFieldSpecified;
        
        private string hdrGUIDField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PostOrder {
            get {
                return this.postOrderField;
            }
            set {
                this.postOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PostOrderSpecified {
            get {
                return this.postOrderFieldSpecified;
            }
            set {
                this.postOrderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RowNumber {
            get {
                return this.rowNumberField;
            }
            set {
                this.rowNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RowNumberSpecified {
            get {
                return this.rowNumberFieldSpecified;
            }
            set {
                this.rowNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistributionLineNumber {
            get {
                return this.distributionLineNumberField;
            }
            set {
                this.distributionLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistributionLineNumberSpecified {
            get {
                return this.distributionLineNumberFieldSpecified;
            }
            set {
                this.distributionLineNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LastUpdateCounter {
            get {
                return this.lastUpdateCounterField;
            }
            set {
                this.lastUpdateCounterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastUpdateCounterSpecified {
            get {
                return this.lastUpdateCounterFieldSpecified;
            }
            set {
                this.lastUpdateCounterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HdrLastUpdateCounter {
            get {
                return this.hdrLastUpdateCounterField;
            }
            set {
                this.hdrLastUpdateCounterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HdrLastUpdateCounterSpecified {
            get {
                return this.hdrLastUpdateCounterFieldSpecified;
            }
            set {
                this.hdrLastUpdateCounterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HdrGUID {
            get {
                return this.hdrGUIDField;
            }
            set {
                this.hdrGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    public class UnbilledTicket {
        
        private string ticketNumberField;
        
        private int ticketTypeField;
        
        private bool ticketTypeFieldSpecified;
        
        private int lastUpdateCounterField;
        
        private bool lastUpdateCounterFieldSpecified;
        
        private string gUIDField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TicketNumber {
            get {
                return this.ticketNumberField;
            }
            set {
                this.ticketNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TicketType {
            get {
                return this.ticketTypeField;
            }
            set {
                this.ticketTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TicketTypeSpecified {
            get {
                return this.ticketTypeFieldSpecified;
            }
            set {
                this.ticketTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LastUpdateCounter {
            get {
                return this.lastUpdateCounterField;
            }
            set {
                this.lastUpdateCounterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastUpdateCounterSpecified {
            get {
                return this.lastUpdateCounterFieldSpecified;
            }
            set {
                this.lastUpdateCounterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://zenvato.com/schemas/SalesInvoice")]
    public class Customer {
        
        private string customer_IDField;
        
        private string customer_NameField;
        
        private int customer_RecordNumberField;
        
        private bool customer_RecordNumberFieldSpecified;
        
        private decimal customer_BalanceField;
        
        private bool customer_BalanceFieldSpecified;
        
        private int customer_CreditStatusField;
        
        private bool customer_CreditStatusFieldSpecified;
        
        private int customer_Use_Std_TermsField;
        
        private bool customer_Use_Std_TermsFieldSpecified;
        
        private int customerTerms_DueDaysField;
        
        private bool customerTerms_DueDaysFieldSpecified;
        
        private int customerTerms_DiscDaysField;
        
        private bool customerTerms_DiscDaysFieldSpecified;
        
        private decimal customerTerms_DiscountPcntField;
        
        private bool customerTerms_DiscountPcntFieldSpecified;
        
        private decimal customerTerms_CreditLimitField;
        
        private bool customerTerms_CreditLimitFieldSpecified;
        
        private int customerTerms_ChgInterestField;
        
        private bool customerTerms_ChgInterestFieldSpecified;
        
        private int customerTerms_CODField;
        
        private bool customerTerms_CODFieldSpecified;
        
        private int customerTerms_PrepayField;
        
        private bool customerTerms_PrepayFieldSpecified;
        
        private int customerTerms_DaysAreActualField;
        
        private bool customerTerms_DaysAreActualFieldSpecified;
        
        private int customerTerms_DueAtMonthEndField;
        
        private bool customerTerms_DueAtMonthEndFieldSpecified;
        
        private string customerTerms_UnusedField;
        
        private string customerSalesRepIDField;
        
        private string customerPOField;
        
        private string customerShipViaField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Customer_ID {
            get {
                return this.customer_IDField;
            }
            set {
                this.customer_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Customer_Name {
            get {
                return this.customer_NameField;
            }
            set {
                this.customer_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Customer_RecordNumber {
            get {
                return this.customer_RecordNumberField;
            }
            set {
                this.customer_RecordNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Customer_RecordNumberSpecified {
            get {
                return this.customer_RecordNumberFieldSpecified;
            }
            set {
                this.customer_RecordNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Customer_Balance {
            get {
                return this.customer_BalanceField;
            }
            set {
                this.customer_BalanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Customer_BalanceSpecified {
            get {
                return this.customer_BalanceFieldSpecified;
            }
            set {
                this.customer_BalanceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Customer_CreditStatus {
            get {
                return this.customer_CreditStatusField;
            }
            set {
                this.customer_CreditStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Customer_CreditStatusSpecified {
            get {
                return this.customer_CreditStatusFieldSpecified;
            }
            set {
                this.customer_CreditStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Customer_Use_Std_Terms {
            get {
                return this.customer_Use_Std_TermsField;
            }
            set {
                this.customer_Use_Std_TermsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Customer_Use_Std_TermsSpecified {
            get {
                return this.customer_Use_Std_TermsFieldSpecified;
            }
            set {
                this.customer_Use_Std_TermsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_DueDays {
            get {
                return this.customerTerms_DueDaysField;
            }
            set {
                this.customerTerms_DueDaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_DueDaysSpecified {
            get {
                return this.customerTerms_DueDaysFieldSpecified;
            }
            set {
                this.customerTerms_DueDaysFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_DiscDays {
            get {
                return this.customerTerms_DiscDaysField;
            }
            set {
                this.customerTerms_DiscDaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_DiscDaysSpecified {
            get {
                return this.customerTerms_DiscDaysFieldSpecified;
            }
            set {
                this.customerTerms_DiscDaysFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal CustomerTerms_DiscountPcnt {
            get {
                return this.customerTerms_DiscountPcntField;
            }
            set {
                this.customerTerms_DiscountPcntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_DiscountPcntSpecified {
            get {
                return this.customerTerms_DiscountPcntFieldSpecified;
            }
            set {
                this.customerTerms_DiscountPcntFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal CustomerTerms_CreditLimit {
            get {
                return this.customerTerms_CreditLimitField;
            }
            set {
                this.customerTerms_CreditLimitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_CreditLimitSpecified {
            get {
                return this.customerTerms_CreditLimitFieldSpecified;
            }
            set {
                this.customerTerms_CreditLimitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_ChgInterest {
            get {
                return this.customerTerms_ChgInterestField;
            }
            set {
                this.customerTerms_ChgInterestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_ChgInterestSpecified {
            get {
                return this.customerTerms_ChgInterestFieldSpecified;
            }
            set {
                this.customerTerms_ChgInterestFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_COD {
            get {
                return this.customerTerms_CODField;
            }
            set {
                this.customerTerms_CODField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_CODSpecified {
            get {
                return this.customerTerms_CODFieldSpecified;
            }
            set {
                this.customerTerms_CODFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_Prepay {
            get {
                return this.customerTerms_PrepayField;
            }
            set {
                this.customerTerms_PrepayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_PrepaySpecified {
            get {
                return this.customerTerms_PrepayFieldSpecified;
            }
            set {
                this.customerTerms_PrepayFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_DaysAreActual {
            get {
                return this.customerTerms_DaysAreActualField;
            }
            set {
                this.customerTerms_DaysAreActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_DaysAreActualSpecified {
            get {
                return this.customerTerms_DaysAreActualFieldSpecified;
            }
            set {
                this.customerTerms_DaysAreActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CustomerTerms_DueAtMonthEnd {
            get {
                return this.customerTerms_DueAtMonthEndField;
            }
            set {
                this.customerTerms_DueAtMonthEndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomerTerms_DueAtMonthEndSpecified {
            get {
                return this.customerTerms_DueAtMonthEndFieldSpecified;
            }
            set {
                this.customerTerms_DueAtMonthEndFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerTerms_Unused {
            get {
                return this.customerTerms_UnusedField;
            }
            set {
                this.customerTerms_UnusedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerSalesRepID {
            get {
                return this.customerSalesRepIDField;
            }
            set {
                this.customerSalesRepIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerPO {
            get {
                return this.customerPOField;
            }
            set {
                this.customerPOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerShipVia {
            get {
                return this.customerShipViaField;
            }
            set {
                this.customerShipViaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
