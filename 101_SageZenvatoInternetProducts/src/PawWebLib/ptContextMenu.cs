/*
 * COM context menu built on a ContextMenuStrip of ptMenuItem entries, created on first use.
 * Scripts add items, then show the menu at the cursor. They receive Show when the menu opens and
 * Click with the zero-based index of the item chosen. ClearMenu blanks items instead of removing
 * them, and AddMenuItem fills the first blank item before appending a new one. Item indices
 * therefore stay the same across a clear and refill of the same length.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	/// <summary>
	/// Implementation of IptContextMenu
	/// </summary>
	[ComSourceInterfaces(typeof(IptContextMenu_Events))]
	[ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IptContextMenu)), Guid(COMInterfaceDefs.ptContextMenuGuid), ProgId(COMInterfaceDefs.ptContextMenuProgID)]
	public class ptContextMenu : IptContextMenu, IObjectSafety
	{
		private ContextMenuStrip contextMenu1;

		public ptContextMenu()
		{
		}

		~ptContextMenu()
		{
			if (contextMenu1 != null)
			{
				foreach (ptMenuItem menu in m_menu.Items)
				{
					utils.SafeComRelease(menu);
				}
				
				utils.SafeComRelease(contextMenu1);
				contextMenu1.Dispose();
				utils.SafeComRelease(this);
			}
		}

		/// <summary>
		/// Builds and configures the strip on first access and hooks Opened to raise Show. Every
		/// member goes through here except ShowMenu, which reads contextMenu1 directly. That means
		/// the strip must already exist, for example after AddMenuItem, before ShowMenu is called.
		/// </summary>
		protected ContextMenuStrip m_menu
		{
			get
			{
				if (contextMenu1 == null)
				{
					contextMenu1 = new ContextMenuStrip();
					contextMenu1.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
					contextMenu1.Name = "contextMenu1";
					contextMenu1.RenderMode = ToolStripRenderMode.System;
					contextMenu1.ShowImageMargin = false;
					contextMenu1.ShowItemToolTips = false;
					contextMenu1.Size = new System.Drawing.Size(36, 4);
					contextMenu1.Opened += new System.EventHandler(this.contextMenu1_Opened);
				}
				return contextMenu1;
			}
		}

		public event VoidDelegate Show;
		public event IntDelegate Click;

		public ptMenuItem MenuItem(int Index)
		{
			return (m_menu.Items[Index] as ptMenuItem);
		}

		/// <summary>
		/// An item counts as free when its caption is empty. For example, after ClearMenu on three
		/// items, the next call refills index 0 and the one after refills index 1, making it
		/// visible again.
		/// </summary>
		public void AddMenuItem(string sCaption, bool bIsEnabled, object oTag)
		{
			bool success = false;
			foreach (ptMenuItem item in m_menu.Items)
			{
				if (String.IsNullOrEmpty(item.Caption))
				{
					item.Caption = sCaption;
					item.IsEnabled = bIsEnabled;
					item.Visible = true;
					item.Tag = oTag;
					success = true;
					break;
				}
			}
			if (!success)
			{
				// Only newly created items get the Click handler; reused items already have it
				// from when they were created.
				ptMenuItem itm = new ptMenuItem(sCaption, bIsEnabled, oTag);
				itm.Click += new EventHandler(menuItem_Click);
				m_menu.Items.Add(itm);
			}
		}

		public void ShowMenu()
		{
			contextMenu1.Show(Cursor.Position);
		}

		public void ClearMenu()
		{
			// The first item stays visible and the rest are hidden. All captions are emptied so
			// AddMenuItem treats every item as a free slot. Tag is reset to an empty string, not
			// null.
			bool fFirstMenu = true;
			foreach (ptMenuItem item in m_menu.Items)
			{
				if (!fFirstMenu)
				{
					item.Visible = false;
				}
				item.Caption = string.Empty;
				item.IsEnabled = true;
				item.Tag = string.Empty;
				item.Checked = false;
				fFirstMenu = false;
			}
		}

		private void contextMenu1_Opened(object sender, EventArgs e)
		{
			// The handler is copied to a local before the null check and the call.
			var s = Show;
			if (s != null)
			{
				s();
			}
		}

		void menuItem_Click(object sender, EventArgs e)
		{
			var c = Click;
			if (Click != null)
			{
				// The index reported is the item's position in the strip's Items, matching the
				// index MenuItem accepts.
				c(m_menu.Items.IndexOf(sender as ptMenuItem));
			}
		}

		public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			return ObjectSafetyHelper.GetInterfaceSafetyOptions(ref riid, out pdwSupportedOptions, out pdwEnabledOptions);
		}

		public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			return ObjectSafetyHelper.SetInterfaceSafetyOptions(ref riid, dwOptionSetMask, dwEnabledOptions);
		}
	}
}
