	using System;

	using System.ComponentModel;
	using System.Security.Principal;
	using System.Windows.Forms;

	using Sage.Zenvato.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;
	using System.Data;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		/// <summary>
		/// Class namage a Zenvato grid with AutoFill ablity.
		/// </summary>
		/// <remarks>This object uses DataGridViewComboBoxCell cells to store AutoFill list.</remarks>
		public class ZenvatoAutoFillComboBoxExGridColumn : SageTextBoxGridColumn
		{
			#region Fields
			DataTable m_datasource;
			string m_displayMember;
			/// <summary>
			/// With None, no query ever runs, and the data source and display member stay as
			/// assigned.
			/// </summary>
			AutoFillQueryManager.AutoFillSourceType m_AutoFillSource = AutoFillQueryManager.AutoFillSourceType.None;
			#endregion Fields
			#region Constructors
			/// <summary>
			/// (Default) Initializes a new instance of the <see cref="ZenvatoAutoFillComboBoxExGridColumn"/> class.
			/// </summary>
			public ZenvatoAutoFillComboBoxExGridColumn()
				:base(new ZenvatoAutoFillComboBoxExGridCell())	{}
			#endregion Constructors
			#region Properties
			#region AutoFill
			/// <summary>
			/// Gets or sets the source to be used to fill the control drop down list.
			/// </summary>
			/// <value>The source to be used to fill the control drop down list.</value>
			/// <remarks>The AutoFill source.</remarks>
			[
			Category("Data"),
			Description("The source to be used to fill the control drop down list.")
			]
			public AutoFillQueryManager.AutoFillSourceType AutoFillSource
			{
				get{return this.m_AutoFillSource;}
				set{this.m_AutoFillSource = value;}
			}

			/// <summary>
			/// Gets or sets the datasource used to AutoFill the control drop down list.
			/// </summary>
			/// <value>The DataTable to be used to AutoFill the control.</value>
			/// <remarks>The data source used to filling the drop down list.</remarks>
			[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
			]
			public virtual DataTable AutoFillDataSource
			{
				get
				{
					// Lazy load. The first read with a source set and no cached table runs the
					// query and stores both the table and the display member. Later reads return
					// the cached table until Save clears it. If the query returns null, it runs
					// again on every read.
					if (this.AutoFillSource != AutoFillQueryManager.AutoFillSourceType.None && this.m_datasource == null)
					{
						AutoFillQueryManager af = new AutoFillQueryManager(this.AutoFillSource);
						this.AutoFillDataSource = af.AutoFill();
						this.DisplayMember = af.DisplayMember;
					}
					return this.m_datasource;
				}
				set{this.m_datasource = value;}
			}

			/// <summary>
			/// Gets the column in each row in a AutoFill source table that the list displays.
			/// </summary>
			/// <value>The column in each row in a AutoFill source table that the list displays.</value>
			/// <remarks>The display column in a AutoFill list.</remarks>
			[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
			]
			public string DisplayMember
			{
				get
				{
					// An empty display member also triggers the query, and that replaces the
					// cached table as well. If the query's DisplayMember is empty, every read
					// queries again.
					if (this.AutoFillSource != AutoFillQueryManager.AutoFillSourceType.None && (this.m_displayMember == null || this.m_displayMember.Length==0))
					{
						AutoFillQueryManager af = new AutoFillQueryManager(this.AutoFillSource);
						this.AutoFillDataSource = af.AutoFill();
						this.DisplayMember = af.DisplayMember;
					}
					return this.m_displayMember;
				}
				set{this.m_displayMember = value;}
			}
			#endregion
			#endregion Properties
			#region Methods
			#region Clone

			/// <summary>
			/// Creates an exact copy of this column.
			/// </summary>
			/// <returns>An object that can be cast to a <see cref="DataGridViewColumn"/>.</returns>
			/// <remarks>Allow to clone a object in design mode.</remarks>
			public override object Clone()
			{
				ZenvatoAutoFillComboBoxExGridColumn cell = base.Clone() as ZenvatoAutoFillComboBoxExGridColumn;
				// The clone shares the same DataTable instance, so rows changed through one column
				// are seen by the other.
				cell.m_datasource = this.m_datasource;
				cell.m_displayMember = this.m_displayMember;
				cell.m_AutoFillSource = this.m_AutoFillSource;								
				return cell;
			}
			#endregion Clone
			#region Save

			/// <summary>
			/// Save modified AutoFill item.
			/// </summary>
			/// <remarks>Allow to Save modified AutoFill item to the list in every row of the column.</remarks>
			public void Save()
			{
				// Every cell in this column must be a ZenvatoAutoFillComboBoxExGridCell, or the
				// cast yields null and the call throws.
				if (this.DataGridView != null)
				{
					foreach (DataGridViewRow r in this.DataGridView.Rows)
					{
						(r.Cells[this.Index] as ZenvatoAutoFillComboBoxExGridCell).Save();
					}
				}
				// Dropping the cache makes the next AutoFillDataSource read query again, so saved
				// items appear. A table assigned directly while the source is None is kept.
				if (this.AutoFillSource != AutoFillQueryManager.AutoFillSourceType.None && this.m_datasource !=null)
				{
					this.m_datasource = null;
				}
			}
			#endregion Save
			#endregion Methods
		}
	}
