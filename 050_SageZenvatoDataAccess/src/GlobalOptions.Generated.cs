namespace Sage.Zenvato.DataAccess
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Holds the global options of a company.
    /// </summary>
    [Serializable()]
    public class GlobalOptionsDHO : ZenvatoDHO
    {
        //Property variables
        private uint m_additionalObsolDays;
        /// <summary>
        /// The After* members are plain bools. The day counts for the same reminders are held in
        /// the Days* fields below, one per reminder kind.
        /// </summary>
        private bool m_afterBillDue;
        private bool m_afterCallFrom;
        private bool m_afterCallTo;
        private bool m_afterCheckToVendor;
        private bool m_afterCollectionLetter;
        private bool m_afterComment;
        private bool m_afterCustCreditMemo;
        private bool m_afterInvoiceDue;
        private bool m_afterInvoiceSent;
        private bool m_afterLetterFrom;
        private bool m_afterLetterTo;
        private bool m_afterMeeting;
        private bool m_afterOther;
        private bool m_afterPaycheck;
        private bool m_afterPurchaseOrderExpiring;
        private bool m_afterPurchaseOrderSent;
        private bool m_afterQuoteExpiring;
        private bool m_afterQuoteSent;
        private bool m_afterReceipt;
        private bool m_afterShipByDate;
        /// <summary>
        /// Stored as int, and the setter applies no range check. Any value, including a negative
        /// one, is kept and returned as given.
        /// </summary>
        private int m_byJournalByDateIndex;
        private bool m_converted;
        /// <summary>
        /// Create*, Days* and Display* fields come in sets per reminder kind. CallFrom, CallTo,
        /// Comment, LetterFrom, LetterTo, Meeting and Other have After*, Days* and Display* fields
        /// but no Create* field.
        /// </summary>
        private bool m_createBillDue;
        private bool m_createCheckToVendor;
        private bool m_createCollectionLetter;
        private bool m_createCustomerCreditMemo;
        private bool m_createInvoiceDue;
        private bool m_createInvoiceSent;
        private bool m_createPaycheck;
        private bool m_createPurchaseOrderExpiring;
        private bool m_createPurchaseOrderSent;
        private bool m_createQuoteExpiring;
        private bool m_createQuoteSent;
        private bool m_createReceipt;
        private bool m_createShipByDate;
        /// <summary>
        /// Day counts are uint, so they range from 0 to 4,294,967,295 and cannot be negative.
        /// Assigning a negative int needs an explicit cast; in an unchecked context that turns -1
        /// into 4,294,967,295.
        /// </summary>
        private uint m_daysBillDue;
        private uint m_daysCallFrom;
        private uint m_daysCallTo;
        private uint m_daysCheckToVendor;
        private uint m_daysCollectionLetter;
        private uint m_daysComment;
        /// <summary>
        /// The field is named m_daysCustomerCreditMemo, but its property is DaysCustCreditMemo.
        /// Search for both names when tracing this value.
        /// </summary>
        private uint m_daysCustomerCreditMemo;
        private uint m_daysInvoiceDue;
        private uint m_daysInvoiceSent;
        private uint m_daysLetterFrom;
        private uint m_daysLetterTo;
        private uint m_daysMeeting;
        private uint m_daysOther;
        private uint m_daysPaycheck;
        private uint m_daysPurchaseOrderExpiring;
        private uint m_daysPurchaseOrderSent;
        private uint m_daysQuoteExpiring;
        private uint m_daysQuoteSent;
        private uint m_daysReceipt;
        /// <summary>
        /// Lower-case "d" in "Bydate". The property DaysShipBydate and its string in GetGroupNumber
        /// must keep identical spelling for the group lookup to find it.
        /// </summary>
        private uint m_daysShipBydate;
        /// <summary>
        /// Guid.Empty here means "not yet assigned"; the DBNGUIdKey getter replaces it on first
        /// read.
        /// </summary>
        private System.Guid m_dBNGUIdKey;
        private bool m_displayBillDue;
        private bool m_displayCallFrom;
        private bool m_displayCallTo;
        private bool m_displayCheckToVendor;
        private bool m_displayCollectionLetter;
        private bool m_displayComment;
        private bool m_displayCustomerCreditMemo;
        private bool m_displayInvoiceDue;
        private bool m_displayInvoiceSent;
        private bool m_displayLetterFrom;
        private bool m_displayLetterTo;
        private bool m_displayMeeting;
        private bool m_displayOther;
        private bool m_displayPaycheck;
        private bool m_displayPurchaseOrderExpiring;
        private bool m_displayPurchaseOrderSent;
        private bool m_displayQuoteExpiring;
        private bool m_displayQuoteSent;
        private bool m_displayReceipt;
        private bool m_displayShipByDate;
        /// <summary>
        /// Same convention as m_dBNGUIdKey. This value becomes the primary key returned by Key.
        /// </summary>
        private System.Guid m_Guid;
        private bool m_forcePrintHistoricalLedger;
        private bool m_forcePrintJournals;
        private bool m_forcePrintLedger;
        private bool m_noAutoDecimal;
        private bool m_noAutoDecimalConverted;
        private bool m_oldUseCompress;
        private bool m_originalOutOfStockWarning;
        /// <summary>
        /// Stays null until PointSize is first read or set. Clone copies it only when it is
        /// non-null.
        /// </summary>
        private int[] m_pointSize;
        /// <summary>
        /// uint with no range check; any value up to 4,294,967,295 is stored as given.
        /// </summary>
        private uint m_zenvatoPartnerSecurityLevel;
        private bool m_purge2ndYear;
        /// <summary>
        /// Held as an int. Values other than 0 and 1 are stored and returned unchanged, so compare
        /// against the exact value expected instead of treating it as two states.
        /// </summary>
        private int m_registered;
        private bool m_forcePrint1099;
        /// <summary>
        /// Plain int with no check in the setter, negative values included. Code that adds to it
        /// past int.MaxValue wraps to int.MinValue unless compiled as checked.
        /// </summary>
        private int m_useCount;
        private bool m_useExtraMargin;
        private bool m_forcePrintW2;
        /// <summary>
        /// Stays null until StandardOptions is read or set; see its lazy getter.
        /// </summary>
        private Sage.Zenvato.DataAccess.StandardOptionData m_standardOptions;
        /// <summary>
        /// Same lazy pattern as m_pointSize, except that each of the five elements is also created.
        /// </summary>
        private Sage.Zenvato.DataAccess.FontData[] m_fonts;
        /// <summary>
        /// These strings start as string.Empty, so a new object reads back non-null text. The
        /// setters accept null, though, and after a null assignment a read returns null.
        /// </summary>
        private string m_dBN = string.Empty;
        private string m_idNumber = string.Empty;
        private string m_organizationName = string.Empty;
        private string m_registrationNumber = string.Empty;
        private string m_registrationVersion = string.Empty;


        #region constructor
        /// <summary>
        /// Creates a new GlobalOptionsDHO object.
        /// </summary>
        public GlobalOptionsDHO()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Gets this record's primary key.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            get
            {
                // Goes through the Guid property rather than the field, so asking for the key of
                // an object whose Guid is still empty assigns one as a side effect. Each call
                // builds a new KeyInfo around the current value. Guid is a value type, so a
                // KeyInfo obtained earlier keeps the old value if Guid is set afterwards.
                return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(this.Guid);
            }
        }

        #region standard properties
        /// <summary>
        /// Gets or sets the number of days used when purging a collection letter. It is the number of days past the defaults.
        /// </summary>
        public uint AdditionalObsolDays
        {
            get
            {
                return this.m_additionalObsolDays;
            }
            set
            {
                this.m_additionalObsolDays = value;
            }
        }

        /// <summary>
        /// Gets or sets the day to prompt before a vendor expense bill is due.
        /// </summary>
        public bool AfterBillDue
        {
            // Only a flag; the number of days for this reminder is DaysBillDue.
            get
            {
                return this.m_afterBillDue;
            }
            set
            {
                this.m_afterBillDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a general call from has occurred that a reminder should appear.
        /// </summary>
        public bool AfterCallFrom
        {
            get
            {
                return this.m_afterCallFrom;
            }
            set
            {
                this.m_afterCallFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a general call to that a reminder should appear.
        /// </summary>
        public bool AfterCallTo
        {
            get
            {
                return this.m_afterCallTo;
            }
            set
            {
                this.m_afterCallTo = value;
            }
        }

        /// <summary>
        /// Gets or sets the day to prompt before a check to a vendor is paid. This reminder is similar to AfterBillDue except that this reminder only uses printed Checks (for cash) to Vendors that are not employees and does not track the bills that are being paid.
        /// </summary>
        public bool AfterCheckToVendor
        {
            get
            {
                return this.m_afterCheckToVendor;
            }
            set
            {
                this.m_afterCheckToVendor = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days before a level's effective date that this reminder should appear.
        /// </summary>
        public bool AfterCollectionLetter
        {
            get
            {
                return this.m_afterCollectionLetter;
            }
            set
            {
                this.m_afterCollectionLetter = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a general comment has occurred that a reminder should appear.
        /// </summary>
        public bool AfterComment
        {
            get
            {
                return this.m_afterComment;
            }
            set
            {
                this.m_afterComment = value;
            }
        }

        /// <summary>
        /// Gets or sets the day to prompt before a customer credit memo is paid. It is the number of days past the defaults.
        /// </summary>
        public bool AfterCustCreditMemo
        {
            get
            {
                return this.m_afterCustCreditMemo;
            }
            set
            {
                this.m_afterCustCreditMemo = value;
            }
        }

        /// <summary>
        /// Gets or sets the day to prompt before a customer invoice is paid. It is the number of days past the defaults.
        /// </summary>
        public bool AfterInvoiceDue
        {
            get
            {
                return this.m_afterInvoiceDue;
            }
            set
            {
                this.m_afterInvoiceDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after an invoice has been sent that this reminder should appear.
        /// </summary>
        public bool AfterInvoiceSent
        {
            get
            {
                return this.m_afterInvoiceSent;
            }
            set
            {
                this.m_afterInvoiceSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after a general call from has occurred that a reminder should appear.
        /// </summary>
        public bool AfterLetterFrom
        {
            get
            {
                return this.m_afterLetterFrom;
            }
            set
            {
                this.m_afterLetterFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a general call to that a reminder should appear.
        /// </summary>
        public bool AfterLetterTo
        {
            get
            {
                return this.m_afterLetterTo;
            }
            set
            {
                this.m_afterLetterTo = value;
            }
        }

        /// <summary>
        /// Gets or sets a general meeting.
        /// </summary>
        public bool AfterMeeting
        {
            get
            {
                return this.m_afterMeeting;
            }
            set
            {
                this.m_afterMeeting = value;
            }
        }

        /// <summary>
        /// Gets or sets other activity.
        /// </summary>
        public bool AfterOther
        {
            get
            {
                return this.m_afterOther;
            }
            set
            {
                this.m_afterOther = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after the date that a bill for user defined withholding is paid, that a reminder should appear.
        /// </summary>
        public bool AfterPaycheck
        {
            get
            {
                return this.m_afterPaycheck;
            }
            set
            {
                this.m_afterPaycheck = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a purchase order expiration date that a reminder should appear.
        /// </summary>
        public bool AfterPurchaseOrderExpiring
        {
            get
            {
                return this.m_afterPurchaseOrderExpiring;
            }
            set
            {
                this.m_afterPurchaseOrderExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after a purchase order is sent that this reminder should appear.
        /// </summary>
        public bool AfterPurchaseOrderSent
        {
            get
            {
                return this.m_afterPurchaseOrderSent;
            }
            set
            {
                this.m_afterPurchaseOrderSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a quote expiration date that a reminder should appear.
        /// </summary>
        public bool AfterQuoteExpiring
        {
            get
            {
                return this.m_afterQuoteExpiring;
            }
            set
            {
                this.m_afterQuoteExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after a quote has been sent that this reminder should appear.
        /// </summary>
        public bool AfterQuoteSent
        {
            get
            {
                return this.m_afterQuoteSent;
            }
            set
            {
                this.m_afterQuoteSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional number of days after a user defined withholding is paid that a reminder should appear.
        /// </summary>
        public bool AfterReceipt
        {
            get
            {
                return this.m_afterReceipt;
            }
            set
            {
                this.m_afterReceipt = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of days after a date by which the item should ship that a reminder should appear.
        /// </summary>
        public bool AfterShipByDate
        {
            get
            {
                return this.m_afterShipByDate;
            }
            set
            {
                this.m_afterShipByDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the byjournalbydate.
        /// </summary>
        public int ByJournalByDateIndex
        {
            get
            {
                return this.m_byJournalByDateIndex;
            }
            set
            {
                this.m_byJournalByDateIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating if this company is converted.
        /// </summary>
        public bool Converted
        {
            get
            {
                return this.m_converted;
            }
            set
            {
                this.m_converted = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a vendor expense bill is due.
        /// </summary>
        public bool CreateBillDue
        {
            get
            {
                return this.m_createBillDue;
            }
            set
            {
                this.m_createBillDue = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a check to a vendor is paid. This reminder is similar to CreateBillDue except that this reminder only uses printed Checks (for cash) to Vendors that are not employees and does not track the bills that are being paid.
        /// </summary>
        public bool CreateCheckToVendor
        {
            get
            {
                return this.m_createCheckToVendor;
            }
            set
            {
                this.m_createCheckToVendor = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to automatically create a collection letter.
        /// </summary>
        public bool CreateCollectionLetter
        {
            get
            {
                return this.m_createCollectionLetter;
            }
            set
            {
                this.m_createCollectionLetter = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a customer credit memo is paid.
        /// </summary>
        public bool CreateCustomerCreditMemo
        {
            get
            {
                return this.m_createCustomerCreditMemo;
            }
            set
            {
                this.m_createCustomerCreditMemo = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a customer invoice is paid.
        /// </summary>
        public bool CreateInvoiceDue
        {
            get
            {
                return this.m_createInvoiceDue;
            }
            set
            {
                this.m_createInvoiceDue = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt to remind the user to follow-up after an invoice has been sent. It is the number of days after an invoice has been sent that this reminder should appear.
        /// </summary>
        public bool CreateInvoiceSent
        {
            get
            {
                return this.m_createInvoiceSent;
            }
            set
            {
                this.m_createInvoiceSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day that a bill for user defined withholding is paid.
        /// </summary>
        public bool CreatePaycheck
        {
            get
            {
                return this.m_createPaycheck;
            }
            set
            {
                this.m_createPaycheck = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a purchase order expires. It is the number of days before a Purchase Order expires.
        /// </summary>
        public bool CreatePurchaseOrderExpiring
        {
            get
            {
                return this.m_createPurchaseOrderExpiring;
            }
            set
            {
                this.m_createPurchaseOrderExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt to remind the user to follow-up after a purchase order has been sent. It is the number of days after a purchase order has been sent that this reminder should appear.
        /// </summary>
        public bool CreatePurchaseOrderSent
        {
            get
            {
                return this.m_createPurchaseOrderSent;
            }
            set
            {
                this.m_createPurchaseOrderSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before a quote expires. It is the number of days before a quote expires.
        /// </summary>
        public bool CreateQuoteExpiring
        {
            get
            {
                return this.m_createQuoteExpiring;
            }
            set
            {
                this.m_createQuoteExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt to remind the user to follow-up after a quote has been sent. It is the number of days after a quote has been sent that this reminder should appear.
        /// </summary>
        public bool CreateQuoteSent
        {
            get
            {
                return this.m_createQuoteSent;
            }
            set
            {
                this.m_createQuoteSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day that a user defined withholding is paid.
        /// </summary>
        public bool CreateReceipt
        {
            get
            {
                return this.m_createReceipt;
            }
            set
            {
                this.m_createReceipt = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating instances should create the day to prompt before an item should ship. It is the number of days before an item should ship.
        /// </summary>
        public bool CreateShipByDate
        {
            get
            {
                return this.m_createShipByDate;
            }
            set
            {
                this.m_createShipByDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysbilldue.
        /// </summary>
        public uint DaysBillDue
        {
            // This is the count belonging to AfterBillDue, CreateBillDue and DisplayBillDue. The
            // same naming pattern links the other Days* properties to their flags.
            get
            {
                return this.m_daysBillDue;
            }
            set
            {
                this.m_daysBillDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the daycallfrom.
        /// </summary>
        public uint DaysCallFrom
        {
            get
            {
                return this.m_daysCallFrom;
            }
            set
            {
                this.m_daysCallFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the daycallto.
        /// </summary>
        public uint DaysCallTo
        {
            get
            {
                return this.m_daysCallTo;
            }
            set
            {
                this.m_daysCallTo = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayscheck2vendor.
        /// </summary>
        public uint DaysCheckToVendor
        {
            get
            {
                return this.m_daysCheckToVendor;
            }
            set
            {
                this.m_daysCheckToVendor = value;
            }
        }

        /// <summary>
        /// Gets or sets the daycolletter.
        /// </summary>
        public uint DaysCollectionLetter
        {
            get
            {
                return this.m_daysCollectionLetter;
            }
            set
            {
                this.m_daysCollectionLetter = value;
            }
        }

        /// <summary>
        /// Gets or sets the daycomment.
        /// </summary>
        public uint DaysComment
        {
            get
            {
                return this.m_daysComment;
            }
            set
            {
                this.m_daysComment = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayscustcreditmemo.
        /// </summary>
        public uint DaysCustCreditMemo
        {
            // Backed by m_daysCustomerCreditMemo. Its flags are named AfterCustCreditMemo,
            // CreateCustomerCreditMemo and DisplayCustomerCreditMemo, so the short and long
            // spellings both occur.
            get
            {
                return this.m_daysCustomerCreditMemo;
            }
            set
            {
                this.m_daysCustomerCreditMemo = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysinvoicedue.
        /// </summary>
        public uint DaysInvoiceDue
        {
            get
            {
                return this.m_daysInvoiceDue;
            }
            set
            {
                this.m_daysInvoiceDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysinvoicesent.
        /// </summary>
        public uint DaysInvoiceSent
        {
            get
            {
                return this.m_daysInvoiceSent;
            }
            set
            {
                this.m_daysInvoiceSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayletterfrom.
        /// </summary>
        public uint DaysLetterFrom
        {
            get
            {
                return this.m_daysLetterFrom;
            }
            set
            {
                this.m_daysLetterFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayletterto.
        /// </summary>
        public uint DaysLetterTo
        {
            get
            {
                return this.m_daysLetterTo;
            }
            set
            {
                this.m_daysLetterTo = value;
            }
        }

        /// <summary>
        /// Gets or sets the daymeeting.
        /// </summary>
        public uint DaysMeeting
        {
            get
            {
                return this.m_daysMeeting;
            }
            set
            {
                this.m_daysMeeting = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayother.
        /// </summary>
        public uint DaysOther
        {
            get
            {
                return this.m_daysOther;
            }
            set
            {
                this.m_daysOther = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayspaycheck.
        /// </summary>
        public uint DaysPaycheck
        {
            get
            {
                return this.m_daysPaycheck;
            }
            set
            {
                this.m_daysPaycheck = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayspurchaseorderexpiring.
        /// </summary>
        public uint DaysPurchaseOrderExpiring
        {
            get
            {
                return this.m_daysPurchaseOrderExpiring;
            }
            set
            {
                this.m_daysPurchaseOrderExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets the dayspurchaseordersent.
        /// </summary>
        public uint DaysPurchaseOrderSent
        {
            get
            {
                return this.m_daysPurchaseOrderSent;
            }
            set
            {
                this.m_daysPurchaseOrderSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysquoteexpiring.
        /// </summary>
        public uint DaysQuoteExpiring
        {
            get
            {
                return this.m_daysQuoteExpiring;
            }
            set
            {
                this.m_daysQuoteExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysquotesent.
        /// </summary>
        public uint DaysQuoteSent
        {
            get
            {
                return this.m_daysQuoteSent;
            }
            set
            {
                this.m_daysQuoteSent = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysreceipt.
        /// </summary>
        public uint DaysReceipt
        {
            get
            {
                return this.m_daysReceipt;
            }
            set
            {
                this.m_daysReceipt = value;
            }
        }

        /// <summary>
        /// Gets or sets the daysshipbydate.
        /// </summary>
        public uint DaysShipBydate
        {
            // Spelled with lower-case "d", unlike AfterShipByDate, CreateShipByDate and
            // DisplayShipByDate. Code that looks up properties by name must use this exact form.
            get
            {
                return this.m_daysShipBydate;
            }
            set
            {
                this.m_daysShipBydate = value;
            }
        }

        /// <summary>
        /// Gets or sets the dbn.
        /// </summary>
        public string DBN
        {
            get
            {
                return this.m_dBN;
            }
            set
            {
                // No null check. DBN starts as string.Empty but reads back null once null is
                // assigned.
                this.m_dBN = value;
            }
        }

        /// <summary>
        /// Gets or sets the dbngu id key.
        /// </summary>
        public System.Guid DBNGUIdKey
        {
            get
            {
                // The getter writes as well as reads. While the field is Guid.Empty, the first
                // read stores a newly generated value, and every later read returns that same
                // value. Any code that reads this property before the stored key has been assigned
                // therefore gets a random key. A later set still overwrites it.
                if ((this.m_dBNGUIdKey == System.Guid.Empty))
                {
                    this.m_dBNGUIdKey = System.Guid.NewGuid();
                }
                return this.m_dBNGUIdKey;
            }
            set
            {
                // Assigning Guid.Empty does not leave the key empty for long. The next read sees
                // the empty value and generates a new one, so this property never reads back as
                // Guid.Empty.
                this.m_dBNGUIdKey = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a vendor expense bill is due should be displayed.
        /// </summary>
        public bool DisplayBillDue
        {
            get
            {
                return this.m_displayBillDue;
            }
            set
            {
                this.m_displayBillDue = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the number of days after a general call from has occurred that a reminder should appear should be displayed.
        /// </summary>
        public bool DisplayCallFrom
        {
            get
            {
                return this.m_displayCallFrom;
            }
            set
            {
                this.m_displayCallFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the number of days after a general call to that a reminder should appear should be displayed.
        /// </summary>
        public bool DisplayCallTo
        {
            get
            {
                return this.m_displayCallTo;
            }
            set
            {
                this.m_displayCallTo = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a check to a vendor is paid. This reminder is similar to DisplayBillDue except that this reminder only uses printed Checks (for cash) to Vendors that are not employees and does not track the bills that are being paid. should be displayed.
        /// </summary>
        public bool DisplayCheckToVendor
        {
            get
            {
                return this.m_displayCheckToVendor;
            }
            set
            {
                this.m_displayCheckToVendor = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to automatically create a collection letter should be displayed.
        /// </summary>
        public bool DisplayCollectionLetter
        {
            get
            {
                return this.m_displayCollectionLetter;
            }
            set
            {
                this.m_displayCollectionLetter = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the number of days after a general comment has occurred that a reminder should appear should be displayed.
        /// </summary>
        public bool DisplayComment
        {
            get
            {
                return this.m_displayComment;
            }
            set
            {
                this.m_displayComment = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a customer credit memo is paid should be displayed.
        /// </summary>
        public bool DisplayCustomerCreditMemo
        {
            get
            {
                return this.m_displayCustomerCreditMemo;
            }
            set
            {
                this.m_displayCustomerCreditMemo = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a customer invoice is paid should be displayed.
        /// </summary>
        public bool DisplayInvoiceDue
        {
            get
            {
                return this.m_displayInvoiceDue;
            }
            set
            {
                this.m_displayInvoiceDue = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt to remind the user to follow-up after an invoice has been sent. It is the number of days after an invoice has been sent that this reminder should appear. should be displayed.
        /// </summary>
        public bool DisplayInvoiceSent
        {
            get
            {
                return this.m_displayInvoiceSent;
            }
            set
            {
                this.m_displayInvoiceSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the number of days after a general call from has occurred that a reminder should appear should be displayed.
        /// </summary>
        public bool DisplayLetterFrom
        {
            get
            {
                return this.m_displayLetterFrom;
            }
            set
            {
                this.m_displayLetterFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the number of days after a general call to that a reminder should appear should be displayed.
        /// </summary>
        public bool DisplayLetterTo
        {
            get
            {
                return this.m_displayLetterTo;
            }
            set
            {
                this.m_displayLetterTo = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that a general meeting should be displayed.
        /// </summary>
        public bool DisplayMeeting
        {
            get
            {
                return this.m_displayMeeting;
            }
            set
            {
                this.m_displayMeeting = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that other activity should be displayed.
        /// </summary>
        public bool DisplayOther
        {
            get
            {
                return this.m_displayOther;
            }
            set
            {
                this.m_displayOther = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day that a bill for user defined withholding is paid should be displayed.
        /// </summary>
        public bool DisplayPaycheck
        {
            get
            {
                return this.m_displayPaycheck;
            }
            set
            {
                this.m_displayPaycheck = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a purchase order expires. It is the number of days before a Purchase Order expires. should be displayed.
        /// </summary>
        public bool DisplayPurchaseOrderExpiring
        {
            get
            {
                return this.m_displayPurchaseOrderExpiring;
            }
            set
            {
                this.m_displayPurchaseOrderExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt to remind the user to follow-up after a purchase order has been sent. It is the number of days after a purchase order has been sent that this reminder should appear. should be displayed.
        /// </summary>
        public bool DisplayPurchaseOrderSent
        {
            get
            {
                return this.m_displayPurchaseOrderSent;
            }
            set
            {
                this.m_displayPurchaseOrderSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before a quote expires. It is the number of days before a quote expires. should be displayed.
        /// </summary>
        public bool DisplayQuoteExpiring
        {
            get
            {
                return this.m_displayQuoteExpiring;
            }
            set
            {
                this.m_displayQuoteExpiring = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt to remind the user to follow-up after a quote has been sent. It is the number of days after a quote has been sent that this reminder should appear. should be displayed.
        /// </summary>
        public bool DisplayQuoteSent
        {
            get
            {
                return this.m_displayQuoteSent;
            }
            set
            {
                this.m_displayQuoteSent = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day that a user defined withholding is paid should be displayed.
        /// </summary>
        public bool DisplayReceipt
        {
            get
            {
                return this.m_displayReceipt;
            }
            set
            {
                this.m_displayReceipt = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating that the day to prompt before an item should ship. It is the number of days before an item should ship. should be displayed.
        /// </summary>
        public bool DisplayShipByDate
        {
            get
            {
                return this.m_displayShipByDate;
            }
            set
            {
                this.m_displayShipByDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the guid.
        /// </summary>
        public System.Guid Guid
        {
            get
            {
                // Same lazy rule as DBNGUIdKey: an empty Guid is replaced with a new one on first
                // read. The primary key of a new object is therefore created the first time
                // anything asks for it, and that includes the Key property.
                if ((this.m_Guid == System.Guid.Empty))
                {
                    this.m_Guid = System.Guid.NewGuid();
                }
                return this.m_Guid;
            }
            set
            {
                // Setting Guid.Empty here acts as a reset. The next read generates a different
                // value, and that also changes what Key returns from then on.
                this.m_Guid = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to always print historical ledgers regardless of user preference.
        /// </summary>
        public bool ForcePrintHistoricalLedger
        {
            get
            {
                return this.m_forcePrintHistoricalLedger;
            }
            set
            {
                this.m_forcePrintHistoricalLedger = value;
            }
        }

        /// <summary>
        /// Gets or sets the idnumber.
        /// </summary>
        public string IDNumber
        {
            get
            {
                return this.m_idNumber;
            }
            set
            {
                // Same as DBN: the initial value is string.Empty, and an explicit null is stored
                // as given.
                this.m_idNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to always print journals regardless of user preference.
        /// </summary>
        public bool ForcePrintJournals
        {
            get
            {
                return this.m_forcePrintJournals;
            }
            set
            {
                this.m_forcePrintJournals = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to always print ledgers regardless of user preference.
        /// </summary>
        public bool ForcePrintLedger
        {
            get
            {
                return this.m_forcePrintLedger;
            }
            set
            {
                this.m_forcePrintLedger = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to use metadata of the db specified data format for totals greater then 999,999,999, false if the user wants the program to change the Decimal to 4.
        /// </summary>
        public bool NoAutoDecimal
        {
            get
            {
                return this.m_noAutoDecimal;
            }
            set
            {
                this.m_noAutoDecimal = value;
            }
        }

        /// <summary>
        /// Gets or sets the noautodecimalconverted.
        /// </summary>
        public bool NoAutoDecimalConverted
        {
            get
            {
                return this.m_noAutoDecimalConverted;
            }
            set
            {
                this.m_noAutoDecimalConverted = value;
            }
        }

        /// <summary>
        /// Gets or sets the olduse compress.
        /// </summary>
        public bool OldUseCompress
        {
            get
            {
                return this.m_oldUseCompress;
            }
            set
            {
                this.m_oldUseCompress = value;
            }
        }

        /// <summary>
        /// Gets or sets the organization name.
        /// </summary>
        public string OrganizationName
        {
            get
            {
                return this.m_organizationName;
            }
            set
            {
                // Stores null as given; only a new object is guaranteed a non-null
                // OrganizationName.
                this.m_organizationName = value;
            }
        }

        /// <summary>
        /// Gets or sets the original out of stock warning.
        /// </summary>
        public bool OriginalOutOfStockWarning
        {
            get
            {
                return this.m_originalOutOfStockWarning;
            }
            set
            {
                this.m_originalOutOfStockWarning = value;
            }
        }

        /// <summary>
        /// Gets or sets the pointsize.
        /// </summary>
        public int[] PointSize
        {
            get
            {
                // A null array is replaced with five zeros, so callers can index 0 to 4 without a
                // null check. The setter does not enforce that length: an array of any size is
                // stored as given. Null is also stored, and is turned back into five zeros on the
                // next read.
                if ((this.m_pointSize == null))
                {
                    this.m_pointSize = new int[5];
                }
                // The stored array itself is returned, not a copy. Writing PointSize[2] = 10
                // changes this object directly, with no setter call.
                return this.m_pointSize;
            }
            set
            {
                // Stored without a length check. Code that assumes indices 0 to 4 exist can fail
                // after a shorter array is assigned.
                this.m_pointSize = value;
            }
        }

        /// <summary>
        /// Gets or sets zenvato partner's security level.
        /// </summary>
        public uint ZenvatoPartnerSecurityLevel
        {
            get
            {
                return this.m_zenvatoPartnerSecurityLevel;
            }
            set
            {
                // No validation; every uint value is kept exactly as assigned.
                this.m_zenvatoPartnerSecurityLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the company's purge date should default to the second year of purges. The purge date determines which transactions will remain in the database and will be available in the application. Earlier dated transactions are deleted.
        /// </summary>
        public bool Purge2ndYear
        {
            get
            {
                return this.m_purge2ndYear;
            }
            set
            {
                this.m_purge2ndYear = value;
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating if this product has been successfully registered.
        /// </summary>
        public int Registered
        {
            get
            {
                return this.m_registered;
            }
            set
            {
                // Any int is accepted here; nothing restricts it to two values.
                this.m_registered = value;
            }
        }

        /// <summary>
        /// Gets or sets the registration number.
        /// </summary>
        public string RegistrationNumber
        {
            get
            {
                return this.m_registrationNumber;
            }
            set
            {
                this.m_registrationNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the registration version.
        /// </summary>
        public string RegistrationVersion
        {
            get
            {
                return this.m_registrationVersion;
            }
            set
            {
                this.m_registrationVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to always print 1099s regardless of user preference.
        /// </summary>
        public bool ForcePrint1099
        {
            get
            {
                return this.m_forcePrint1099;
            }
            set
            {
                this.m_forcePrint1099 = value;
            }
        }

        /// <summary>
        /// Gets or sets the amount of times this product has been used.
        /// </summary>
        public int UseCount
        {
            get
            {
                return this.m_useCount;
            }
            set
            {
                // The setter keeps whatever it receives; any counting logic lives with the caller.
                this.m_useCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the useextramargin.
        /// </summary>
        public bool UseExtraMargin
        {
            get
            {
                return this.m_useExtraMargin;
            }
            set
            {
                this.m_useExtraMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets true if the user wants the program to always print W-2s regardless of user preference.
        /// </summary>
        public bool ForcePrintW2
        {
            get
            {
                return this.m_forcePrintW2;
            }
            set
            {
                this.m_forcePrintW2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the standard options.
        /// </summary>
        public Sage.Zenvato.DataAccess.StandardOptionData StandardOptions
        {
            get
            {
                // Built on first read, so StandardOptions never reads as null. Assigning null only
                // means a new default instance is created on the next read; earlier settings held
                // in the old instance do not come back.
                if ((this.m_standardOptions == null))
                {
                    this.m_standardOptions = new Sage.Zenvato.DataAccess.StandardOptionData();
                }
                return this.m_standardOptions;
            }
            set
            {
                // Null is accepted here, and a new default instance then appears on the next read.
                this.m_standardOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the fonts.
        /// </summary>
        public Sage.Zenvato.DataAccess.FontData[] Fonts
        {
            get
            {
                if ((this.m_fonts == null))
                {
                    // Five entries, the same count as PointSize. The array length and the loop
                    // bound below must stay equal; otherwise slots are left null or the loop
                    // throws IndexOutOfRangeException.
                    this.m_fonts = new Sage.Zenvato.DataAccess.FontData[5];
                    for (int i = 0; (i < 5); i = (i + 1))
                    {
                        // Every slot gets its own FontData, so a freshly built array has no null
                        // elements and no two entries share an instance. An array passed to the
                        // setter gets none of this; its null slots stay null.
                        m_fonts[i] = new Sage.Zenvato.DataAccess.FontData();
                    }
                }
                // As with PointSize, the stored array is returned. Changes callers make to its
                // elements are changes to this object.
                return this.m_fonts;
            }
            set
            {
                // Stored as given. Unlike the getter's default array, a supplied array may hold
                // null elements or have a length other than five.
                this.m_fonts = value;
            }
        }
        #endregion standard properties

        #region partial methods
        /// <summary>
        /// Overrides the default implementation.
        /// Gets the group number for the given property name.  Returns -1 if 
        /// the property does not belong to a group.
        /// </summary>
        /// <param name="propertyName">The property used to find the group</param>
        /// <returns>The group number</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Matching is on the exact, case-sensitive property name. "DaysShipBydate" returns 0,
            // while "DaysShipByDate" or "daysShipBydate" falls through to -1. A property added to
            // this class shares group 0's load state only if its exact name is listed here.
            switch (propertyName)
            {
                // Every listed name belongs to the single group 0. For this class loading is
                // all-or-nothing: either all of these properties count as loaded or none of them
                // do.
                case "AdditionalObsolDays":
                case "AfterBillDue":
                case "AfterCallFrom":
                case "AfterCallTo":
                case "AfterCheckToVendor":
                case "AfterCollectionLetter":
                case "AfterComment":
                case "AfterCustCreditMemo":
                case "AfterInvoiceDue":
                case "AfterInvoiceSent":
                case "AfterLetterFrom":
                case "AfterLetterTo":
                case "AfterMeeting":
                case "AfterOther":
                case "AfterPaycheck":
                case "AfterPurchaseOrderExpiring":
                case "AfterPurchaseOrderSent":
                case "AfterQuoteExpiring":
                case "AfterQuoteSent":
                case "AfterReceipt":
                case "AfterShipByDate":
                case "ByJournalByDateIndex":
                case "Converted":
                case "CreateBillDue":
                case "CreateCheckToVendor":
                case "CreateCollectionLetter":
                case "CreateCustomerCreditMemo":
                case "CreateInvoiceDue":
                case "CreateInvoiceSent":
                case "CreatePaycheck":
                case "CreatePurchaseOrderExpiring":
                case "CreatePurchaseOrderSent":
                case "CreateQuoteExpiring":
                case "CreateQuoteSent":
                case "CreateReceipt":
                case "CreateShipByDate":
                case "DaysBillDue":
                case "DaysCallFrom":
                case "DaysCallTo":
                case "DaysCheckToVendor":
                case "DaysCollectionLetter":
                case "DaysComment":
                case "DaysCustCreditMemo":
                case "DaysInvoiceDue":
                case "DaysInvoiceSent":
                case "DaysLetterFrom":
                case "DaysLetterTo":
                case "DaysMeeting":
                case "DaysOther":
                case "DaysPaycheck":
                case "DaysPurchaseOrderExpiring":
                case "DaysPurchaseOrderSent":
                case "DaysQuoteExpiring":
                case "DaysQuoteSent":
                case "DaysReceipt":
                case "DaysShipBydate":
                case "DBN":
                case "DBNGUIdKey":
                case "DisplayBillDue":
                case "DisplayCallFrom":
                case "DisplayCallTo":
                case "DisplayCheckToVendor":
                case "DisplayCollectionLetter":
                case "DisplayComment":
                case "DisplayCustomerCreditMemo":
                case "DisplayInvoiceDue":
                case "DisplayInvoiceSent":
                case "DisplayLetterFrom":
                case "DisplayLetterTo":
                case "DisplayMeeting":
                case "DisplayOther":
                case "DisplayPaycheck":
                case "DisplayPurchaseOrderExpiring":
                case "DisplayPurchaseOrderSent":
                case "DisplayQuoteExpiring":
                case "DisplayQuoteSent":
                case "DisplayReceipt":
                case "DisplayShipByDate":
                case "Guid":
                case "ForcePrintHistoricalLedger":
                case "IDNumber":
                case "ForcePrintJournals":
                case "ForcePrintLedger":
                case "NoAutoDecimal":
                case "NoAutoDecimalConverted":
                case "OldUseCompress":
                case "OrganizationName":
                case "OriginalOutOfStockWarning":
                case "PointSize":
                case "ZenvatoPartnerSecurityLevel":
                case "Purge2ndYear":
                case "Registered":
                case "RegistrationNumber":
                case "RegistrationVersion":
                // "Revision" is not declared among this class's properties, yet it is listed. The
                // lookup goes by the name string alone, so it also reports group 0.
                case "Revision":
                case "ForcePrint1099":
                case "UseCount":
                case "UseExtraMargin":
                case "ForcePrintW2":
                case "StandardOptions":
                case "Fonts":
                    return 0;
            }
            // Any name not listed lands here. That includes an empty string, and also null,
            // because a C# switch on a null string matches no case and throws nothing. The -1
            // tells IsPropertyLoaded to use the base check instead.
            return -1;
        }

        /// <summary>
        /// Overrides the default implementation.
        /// Specifies whether the given property has been loaded.
        /// For properties in a group, all properties will be marked as loaded.
        /// </summary>
        /// <param name="propertyName">The property to find</param>
        /// <returns>True if the property has been loaded</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // Group membership is looked up first. For any name listed in GetGroupNumber, the
            // answer comes from the group's load state, not from the individual property.
            int groupNum = GetGroupNumber(propertyName);
            if ((groupNum >= 0))
            {
                // One load of group 0 therefore marks every listed property as loaded at once.
                return HasGroupBeenLoaded(groupNum);
            }

            // Only names that belong to no group reach the base implementation, i.e. those for
            // which GetGroupNumber returned -1.
            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Creates a copy of this object to be added to Reason's DataContext.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override object Clone()
        {
            // The cast throws InvalidCastException if the object returned by the base clone is not
            // a GlobalOptionsDHO.
            GlobalOptionsDHO item = ((GlobalOptionsDHO)(base.Clone()));
            // The three reference-typed members are tested through their fields, not their
            // properties. This method therefore never triggers the lazy defaults on this object. A
            // member that is still null here is left as the base clone set it.
            if ((this.m_pointSize != null))
            {
                // Array.Clone copies shallowly, which for int elements is a full copy. Changing a
                // point size in the clone leaves this object's array unchanged.
                item.m_pointSize = ((int[])(m_pointSize.Clone()));
            }
            if ((this.m_standardOptions != null))
            {
                // The copy receives the result of StandardOptionData.Clone rather than the
                // reference held by this object.
                item.m_standardOptions = ((Sage.Zenvato.DataAccess.StandardOptionData)(m_standardOptions.Clone()));
            }
            if ((this.m_fonts != null))
            {
                // The fonts array goes through the framework helper rather than Array.Clone.
                // Array.Clone of an array of a reference type copies only the element references.
                item.m_fonts = Sage.DALRONO.RALNONO.Framework.Common.Helpers.DeepCopyArrayUsingClone<FontData>(m_fonts);
            }
            // Nothing in this method reassigns Guid or DBNGUIdKey. Whatever identity the copy has
            // comes from the base clone.
            return item;
        }
        #endregion partial methods
    }
}
