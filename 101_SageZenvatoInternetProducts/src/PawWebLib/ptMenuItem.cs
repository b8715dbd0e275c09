using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	/// <summary>
	/// Menu entry that is itself a ToolStripMenuItem, so ptContextMenu can add it straight to its
	/// strip. Its IptMenuItem members map Caption to Text and IsEnabled to Enabled. Tag, Checked
	/// and Visible are implemented explicitly on top of the base properties. The constructor sets
	/// caption, enabled state and tag, and always makes the new item visible.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), Guid(COMInterfaceDefs.ptMenuItemGuid), ComDefaultInterface(typeof(IptMenuItem))]
	public class ptMenuItem : ToolStripMenuItem, IptMenuItem
	{
		public ptMenuItem(string sCaption, bool bIsEnabled, object oTag)
		{
			this.Caption = sCaption;
			this.IsEnabled = bIsEnabled;
			this.Tag = oTag;
			this.Visible = true;
		}

		public string Caption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public bool IsEnabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		object IptMenuItem.Tag
		{
			get
			{
				return this.Tag;
			}
			set
			{
				this.Tag = value;
			}
		}

		bool IptMenuItem.Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				base.Checked = value;
			}
		}

		bool IptMenuItem.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}
	}

}
