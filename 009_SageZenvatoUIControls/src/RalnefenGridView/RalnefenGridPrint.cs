using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Zenvato Grid Print Object is designed to print grid objects with out current row and column highlight
    /// </summary>
    [ToolboxItemAttribute(false), DesignTimeVisible(false)]
    public class RalnefenGridPrint : PrintDocument
    {
        protected bool mColumnOverflow;
        protected bool mColumnOverflowNextPage;
        protected int mPageNbr;
        protected int mColumnOverflowPageId; //page overflow id
        protected string mPgNbrHdg = "";
        protected bool mFirstPg = true;

        //print page info
        private RowColumn mStartRange;
        private RowColumn mEndRange;
        protected int mPageRowStart;
        protected int mRowPrinting;
        protected int mLastRowOfPageGroup;
        protected int mRowHgt;
        protected int mPageColStart;
        protected int mPageColEnd;
        protected float mCurrPrtLocationY;
        private ArrayList mColumnIdxsForPage;

        #region Properties
        public ArrayList ColumnIdxsForPage
        {
            get { return mColumnIdxsForPage; }
            set { mColumnIdxsForPage = value; }
        }


        public RowColumn StartRange
        {
            get { return mStartRange; }
            set { mStartRange = value; }
        }

        public RowColumn EndRange
        {
            get { return mEndRange; }
            set { mEndRange = value; }
        }

        public int CurrentPgRowStart
        {
            get { return mPageRowStart; }
            set { mPageRowStart = value; }
        }

        public int RowCurrentlyPrinting
        {
            get { return mRowPrinting; }
            set { mRowPrinting = value; }
        }

        public int LastRowOfPageGroup
        {
            get { return mLastRowOfPageGroup; }
            set { mLastRowOfPageGroup = value; }
        }

        public int RowHeight
        {
            get { return mRowHgt; }
            set { mRowHgt = value; }
        }

        public int CurrentPgColumnStart
        {
            get { return mPageColStart; }
            set { mPageColStart = value; }
        }

        public int CurrentPgColumnEnd
        {
            get { return mPageColEnd; }
            set { mPageColEnd = value; }
        }

        public float CurrentPrintLocationY
        {
            get { return mCurrPrtLocationY; }
            set { mCurrPrtLocationY = value; }
        }

        public bool ColumnOverflow
        {
            get { return mColumnOverflow; }
            set { mColumnOverflow = value; }
        }

        public bool ColumnOverflowForNextPage
        {
            get { return mColumnOverflowNextPage; }
            set { mColumnOverflowNextPage = value; }
        }

        public int PageNumber
        {
            get { return mPageNbr; }
            set { mPageNbr = value; }
        }

        public int ColumnOverflowPageId
        {
            get { return mColumnOverflowPageId; }
            set { mColumnOverflowPageId = value; }
        }

        public string GetColumnOverflowPageIdToString
        {
            // The id holds a character code, so 97 renders as "a" and each increment moves to the
            // next letter.
            get { return (Convert.ToChar(ColumnOverflowPageId).ToString()); }
        }

        public bool FirstPage
        {
            get { return mFirstPg; }
            set { mFirstPg = value; }
        }

        public string PageNumberHeading
        {
            get
            {
                // A null heading is reported as an empty string so callers can concatenate it
                // without a check.
                if (mPgNbrHdg == null)
                    return string.Empty;

                return mPgNbrHdg;
            }
            set { mPgNbrHdg = value; }
        }

        /// <summary>
        /// Message to use on the Status Dialog.
        /// Property.Get() just returns the current string.
        /// Property.Set() sets the property and updates the dialog box to reflect it.
        /// </summary>
        public string StatusMessage
        {
            // Throws InvalidCastException if PrintController has been replaced by anything other
            // than a RalnefenGridPrintController.
            get { return (((RalnefenGridPrintController)PrintController).MsgText); }
            set { ((RalnefenGridPrintController)PrintController).MsgText = value; }
        }
        #endregion

        /// <summary>
        /// constructor for grid print object.  Has to create print controller
        /// </summary>
        public RalnefenGridPrint()
        {
            // Create print controller so it does not defalut to StandardPrintController.
            PrintController = new RalnefenGridPrintController();
        }

        public void ResetColumnOverflowPageId()
        {
            //reset Column overflow 
            ColumnOverflowPageId = (int)'a';
        }

        /// <summary>
        /// Set global parameters for print
        /// </summary>
        /// <param name="e">PrintEventArgs == Structure containing all pertenant print parameters.</param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // The base handler runs first, then the page state is reset so every print job starts
            // from the same place.
            base.OnBeginPrint(e);

            //set print range
            FirstPage = true;

            // Zero before the first page, so the page handler presumably counts up from here.
            PageNumber = 0;

            ResetColumnOverflowPageId();

            //set our starting range
            CurrentPgRowStart = StartRange.Row;

            CurrentPgColumnStart = StartRange.Column;
            CurrentPgColumnEnd = EndRange.Column;

            // -1 marks that no row has been printed yet in this job.
            RowCurrentlyPrinting = -1;
        }
        //END OnBeginPrint

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

    }//End Class RalnefenGridPrint

}//End Namespace
