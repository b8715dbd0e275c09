using System;
using Sage.DALRONO.RALNONO.Framework.UI;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Flattened customizable fields control (PD: 1530)
	/// </summary>
	[System.ComponentModel.DesignTimeVisibleAttribute(true)]
	public partial class ZenvatoFlattenedCustomizableFieldsControl : ZenvatoUserControl
	{
		#region Consts
		private const int			m_leftMarginColumn = 0;
		private const int			m_leftControlColumn = 1;
		private const int			m_centerGutterColumn = 3;
		private const int			m_rightControlColumn = 4;
		private const int			m_rightMarginColumn = 6;

		private const int			m_labelSize = 140;
		#endregion

		#region Protected member variables
		protected int				m_currentControlWidth;

		protected Control[]			m_controlList = new Control[5];		// control list (PD: 1321)
		protected Control[]			m_labelList = new Control[5];		// label list 
		protected Control[]			m_numberList = new Control[5];		// text box number list
		#endregion

		#region Children
		/// <summary>
		/// Occurs when the user clicks the 'customize these fields for your business' link
		/// </summary>
		[System.ComponentModel.Category("Action")]
		[System.ComponentModel.Description("Occurs when the user clicks the 'customize these fields for your business' link.")]
		public event CustomizeFieldsEventHandler CustomizeClicked;

		/// <summary>
		/// Customize these fields for your business event handler
		/// </summary>
		public delegate void CustomizeFieldsEventHandler(object sender, EventArgs e);
		#endregion

		#region Constructors
		/// <summary>
		/// Default user control constructor
		/// </summary>
		public ZenvatoFlattenedCustomizableFieldsControl()
		{
			InitializeComponent();

			m_linkLabelCustomize.TabStop = false;

			this.m_groupBox.Text = "Customizable Fields";

			// for layout designing purposes, we'll keep track of what the current control width should be as the control shrinks and grows, the default is what's in designer
			m_currentControlWidth = m_textBox1.Width;

			ControlList[0] = m_textBox1;
			ControlList[1] = m_textBox2;
			ControlList[2] = m_textBox3;
			ControlList[3] = m_textBox4;
			ControlList[4] = m_textBox5;

			LabelList[0] = m_label1;
			LabelList[1] = m_label2;
			LabelList[2] = m_label3;
			LabelList[3] = m_label4;
			LabelList[4] = m_label5;

			NumberList[0] = m_lblNumber1;
			NumberList[1] = m_lblNumber2;
			NumberList[2] = m_lblNumber3;
			NumberList[3] = m_lblNumber4;
			NumberList[4] = m_lblNumber5;

			for (int i = 0; i < ControlList.GetLength(0); i++)
			{
				ControlList[i].EnabledChanged += this.TextBox_EnabledChanged;
			}
		}
		#endregion

		#region Design time properties
		/// <summary>
		/// The offset from the group box to the left column of controls.
		/// This allows us to offset the controls to align with the rest of the app.
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.Description("The offset from the group box to the left column of controls.")]
		public float LeftControlOffset
		{
			set
			{
				m_layoutPanel.ColumnStyles[m_leftMarginColumn].Width = value;
			}
			get
			{
				return m_layoutPanel.ColumnStyles[m_leftMarginColumn].Width;
			}
		}

		/// <summary>
		/// The offset from the group box to the right column of controls.
		/// This allows us to offset the controls to align with the rest of the app.
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.Description("The offset from the group box to the right column of controls.")]
		public float RightControlOffset
		{
			set
			{
				m_layoutPanel.ColumnStyles[m_rightMarginColumn].Width = value;
			}
			get
			{
				return m_layoutPanel.ColumnStyles[m_rightMarginColumn].Width;
			}
		}

		/// <summary>
		/// The gutter amount between the center of the control.
		/// Allows us to offset the controls to align with the rest of the app.
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.Description("Width of the gutter that divides the two columns of controls.")]
		public float CenterGutter
		{
			set
			{
				m_layoutPanel.ColumnStyles[m_centerGutterColumn].Width = value;
			}
			get
			{
				return m_layoutPanel.ColumnStyles[m_centerGutterColumn].Width;
			}
		}

		/// <summary>
		/// Design time title property
		/// </summary>
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Group box title")]
		public string Title
		{
			set
			{
				this.m_groupBox.Text = value;
			}
			get
			{
				return this.m_groupBox.Text;
			}
		}

		/// <summary>
		/// Editable text box control width (PD: 1536)
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.Description("Edit text box width")]
		public int ControlWidth
		{
			get
			{
				return m_currentControlWidth;
			}
			set
			{
				m_currentControlWidth = value;

				// set the labels to be smaller
				m_layoutPanel.ColumnStyles[m_leftControlColumn].Width = m_labelSize;
				m_layoutPanel.ColumnStyles[m_leftControlColumn + 1].Width = m_currentControlWidth - m_labelSize;

				m_layoutPanel.ColumnStyles[m_rightControlColumn].Width = m_labelSize;
				m_layoutPanel.ColumnStyles[m_rightControlColumn + 1].Width = m_currentControlWidth - m_labelSize;
			}
		}
		#endregion

		#region Design time feature 
		/// <summary>
		/// Editable control list (PD: 1321)
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Control[] ControlList
		{
			get
			{
				return m_controlList;
			}
			protected set
			{
				m_controlList = value;
			}
		}

		/// <summary>
		/// Label control list 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Control[] LabelList
		{
			get
			{
				return m_labelList;
			}
			protected set
			{
				m_labelList = value;
			}
		}

		/// <summary>
		/// Text box number label control list 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Control[] NumberList
		{
			get
			{
				return m_numberList;
			}
			protected set
			{
				m_numberList = value;
			}
		}
		#endregion

		#region Design time private methods
		private void TextBox_EnabledChanged(object sender, System.EventArgs e)
		{
			bool enabled = false;
			for (int i = 0; i < ControlList.GetLength(0); i++)
			{
				enabled |= ControlList[i].Enabled;
			}
			this.TabStop = enabled;
		}

		/// <summary>
		/// 'Pass through' the link clicked event
		/// </summary>
		private void OnLinkClicked(object sender, HotSpotMouseEventArgs e)
		{
			CustomizeFieldsEventHandler eHandler = this.CustomizeClicked;
			System.EventArgs eArg = new System.EventArgs();

			if(eHandler != null)
				eHandler(this, eArg);
		}
		#endregion
	}
}
