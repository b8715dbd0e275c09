using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A sub-class of TextColumn that holds decimal values
	/// and keeps a total of the column in a total box.
	/// </summary>
	public class DecimalColumn : TextColumn, IDecimalColumn
	{
		#region Private Attributes
		private bool  m_zeroAsBlank = false;
		private short m_decimals = 2;
		private uint  m_format = 4;
		private Control m_total = null;
		private bool m_useGridViewFormat = true;
		private bool m_allowNegative = true;
		private IBindingList m_dataSource = null;
		private bool m_resetTotalAuto = true;
        private List<int> m_addupExceptionList = null;
		private string m_columnFilterForTotal = string.Empty;
		#endregion

		#region Constructor
		public DecimalColumn()
			: base()
		{
			//the alignment of the header cell and the object cell and the cell grid.
			DataAlignment = HorizontalAlignment.Right;
			CellTemplate = new DecimalCell();
			CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
			CellValidated += new GridEventHandler(DecimalColumn_CellValidated);
		}
        public DecimalColumn(string labelTextFile, string labelTextID)
            : base(labelTextFile, labelTextID)
        {
            //the alignment of the header cell and the object cell and the cell grid.
            DataAlignment = HorizontalAlignment.Right;
            CellTemplate = new DecimalCell();
            CellValidated += new GridEventHandler(DecimalColumn_CellValidated);

        }
		#endregion
		#region  - Properties -

		public virtual short Decimals
		{
			get
			{
				return m_decimals;
			}

			set
			{
				m_decimals = value;
			}
		}

		public virtual uint Format
		{
			get
			{
				return m_format;
			}

			set
			{
				m_format = value;
			}
		}

		public bool ResetTotalAuto
		{
			get
			{
				return m_resetTotalAuto;
			}

			set
			{
				m_resetTotalAuto = value;
			}
		}

		override public Control TotalBox
		{
			get
			{
				return m_total;
			}

			set
			{
				m_total = value;

				ResetTotal();

				RegisterDataSourceEvents();

				// Removing before adding keeps one subscription across repeated sets. The column
				// must already belong to a grid, because DataGridView is used directly.
				DataGridView.DataSourceChanged -= new EventHandler(DataGridView_DataSourceChanged);
				DataGridView.DataSourceChanged += new EventHandler(DataGridView_DataSourceChanged);
			}
		}
		#endregion

		#region properties

		public bool UseGridViewFormat
		{
			get
			{
				return m_useGridViewFormat;
			}

			set
			{
				m_useGridViewFormat = value;
			}
		}

		/// <summary>
		/// Blanks the 0.0 value
		/// </summary>
		public bool ZeroAsBlank
		{
			get
			{
				return m_zeroAsBlank;
			}

			set
			{
				m_zeroAsBlank = value;
			}
		}

		/// <summary>
		/// Allows negative values
		/// </summary>
		public bool AllowNegative
		{
			get
			{
				return m_allowNegative;
			}

			set
			{
				m_allowNegative = value;
			}
		}

        /// <summary>
        /// Added exception for decimal column.
        /// If any record Id in this list found it will not be add to total.
        /// </summary>
        public List<int> ExceptionIdList
        {
            get { return m_addupExceptionList; }
            set { m_addupExceptionList = value; }
        }
		/// <summary>
		/// This property will define column value filter for total computation.
		/// Filter based on a boolean column name.
		/// </summary>
		public string ColumnFilterForTotal
		{
			get { return m_columnFilterForTotal; }
			set { m_columnFilterForTotal = value; }
		}

		#endregion
		#region  - Interface methods (see CustomColumn) -

		public override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			//the decimal cells don't "RaiseEvent" cell value changed.
			//so do your validation in the owning parent.
			if (CellValidating == null && DataGridView != null)
			{
				//assing the value manually to make sure the validation is happening for this column
				//assigning the value will call context.
				DataGridView.CurrentCell.Value = ConvertCellValidatingValue(DataGridView.CurrentCell.EditedFormattedValue);
			}
			else
				base.OnCellValidating(e);
			
		}

		
		#endregion

        #region ISimplyPastableGridColumn implementations
        public override bool ConvertPasteString(String pastedText, out Object outValue)
        {   
            //first call te base to check for alt
            base.ConvertPasteString(pastedText, out outValue);

            double temp;

            //now attempt the conversion
            if (double.TryParse(outValue as string, out temp))
                return true;
            else
                return false;
        }

        #endregion

		#region  - Non interface methods -
		public override object Clone()
		{
			DecimalColumn obj = (DecimalColumn)base.Clone();

			// Only m_decimals is copied here. Other settings depend on the base Clone.
			obj.m_decimals = m_decimals;
			
			return obj;
		}

		public virtual string ConvertValue(object total)
		{
			return SimplyFormat.FormatNegFloat(ConvertToDouble(total), Decimals, Format);
		}

		public virtual double ConvertToDouble(object value)
		{
			// The value must be a boxed double. Any other type throws InvalidCastException.
			if (value == null || double.IsNaN((double)value))
				return 0;
			
			return (double)value;
		}

		/// <summary>
		/// Recomputes the column total and shows it in the total box
		/// </summary>
		public virtual void ResetTotal()
		{   
			if (!ResetTotalAuto) return; //do nothing if auto total is off
			
			// Any failure, such as a missing filter property, a non-bool filter or a non-double
			// value, is swallowed and leaves the previous total shown.
			try
			{
				object addup = GetInitialZeroValue();
				foreach (DataGridViewRow row in DataGridView.Rows)
				{
                    //if any exception Id available
                    if (ExceptionIdList != null)
                    {
                        // Rows whose ID is in the list are skipped. Rows without an int ID are
                        // always counted.
                        object rowId = GetValue(GetLineByPosition(row.Index), "ID");
                        if (rowId is int)
                        {
                            if (ExceptionIdList.Contains((int)rowId))
                            {
                                continue;
                            }
                        }
                    }

					if (ColumnFilterForTotal != string.Empty)
					{
						// only get rows with filter property is true
						if ((bool)GetValue(GetLineByPosition(row.Index), ColumnFilterForTotal))
							addup = Addup(addup, GetValue(GetLineByPosition(row.Index)));
					}
					else
						addup = Addup(addup, GetValue(GetLineByPosition(row.Index)));
				}

				// For example, rows 1.5 and 2.25 total 3.75, which is then formatted with Decimals
				// and Format.
				TotalBox.Text = ConvertValue(addup);
				if (TotalBoxBackUp != null)
					TotalBoxBackUp.Text = TotalBox.Text;
			}
			catch
			{
			}
		}

		protected override object ConvertCellValidatingValue(object value)
		{
			return DecimalCell.GetDoubleValue(value as string);
		}

		/// <summary>
		/// Subclasses that change the value type must override this and Addup together.
		/// </summary>
		protected virtual object GetInitialZeroValue()
		{
			double initialZeroValue = 0.0;
			return initialZeroValue;
		}

		protected virtual object Addup(object addto, object add)
		{
			return (double)addto + (double)add;
		}

		/// <summary>
		/// Subscribes to the list changes of the grid's data source
		/// </summary>
		private void RegisterDataSourceEvents()
		{
			// Unsubscribing the old source stops its changes from updating this total.
			if (m_dataSource != null)
				m_dataSource.ListChanged -= new ListChangedEventHandler(DataSource_ListChanged);

			m_dataSource = this.DataGridView.DataSource as IBindingList;

			if (m_dataSource != null)
				m_dataSource.ListChanged += new ListChangedEventHandler(DataSource_ListChanged);
		}

		private void DecimalColumn_CellValidated(object sender, GridEventArgs e)
		{
			if (TotalBox == null) return;

			ResetTotal();
		}

		private void DataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			RegisterDataSourceEvents();

			// The total is recomputed only when the new source is an IBindingList.
			if (m_dataSource != null)
				ResetTotal();
		}

		private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			ResetTotal();    
		}
		#endregion
	}
}
