/*
 * Provides a drop target for import columns plus its view model. A box hands clicks, drops and
 * mapping changes to a behavior object. That object is created on first use from the text of
 * BehaviorModel. A drop marks the dragged ImportColumn as mapped only when the behavior sets
 * IsLinkAccepted. DropZoneViewModel holds the box's display state and its list of
 * property-to-column mappings.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace BribeVio
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;

	/// <summary>
	/// Interaction logic for DropZoneBox.xaml
	/// </summary>
	public partial class DropZoneBox : UserControl
	{
		#region Constructors

		/// <summary>
		/// AllowDrop is set before InitializeComponent, so XAML that sets AllowDrop can still
		/// change it.
		/// </summary>
		public DropZoneBox()
		{
			this.AllowDrop = true;

			this.InitializeComponent();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// W2_DropZoneLayer matches this name against the DropZoneInfo settings entries.
		/// </summary>
		public string DropZoneName
		{
			get;
			set;
		}

		/// <summary>
		/// This is a plain cast of DataContext, so any DataContext of another type throws here.
		/// </summary>
		public DropZoneViewModel ViewModel
		{
			get
			{
				return (DropZoneViewModel)this.DataContext;
			}
			set
			{
				this.DataContext = value;
			}
		}

		public string BehaviorModel
		{
			get;
			set;
		}

		/// <summary>
		/// Stays null until the first drop, click or FireMappingsChanged call, and is then reused.
		/// </summary>
		public IDropZoneBehavior BehaviorObject
		{
			get;
			private set;
		}

		#endregion Properties

		#region Base Class Overrides

		/// <summary>
		/// Any exception, from reading the data, from creating the behavior or from the behavior
		/// itself, is caught and ignored, so a failed drop just leaves the column unchanged.
		/// </summary>
		protected override void OnDrop(DragEventArgs e)
		{
			try
			{
				ImportColumn dataColumn = (ImportColumn)e.Data.GetData(typeof(ImportColumn));

				if (this.BehaviorObject == null)
				{
					this._initBehaviorObject();
				}

				ColumnDroppedEventArgs args = new ColumnDroppedEventArgs();
				args.DroppedColumn = dataColumn;
				this.BehaviorObject.OnLinkDropped(this, args);
				// A rejected link leaves IsMapped as it was.
				if (args.IsLinkAccepted == false)
				{
					return;
				}

				dataColumn.IsMapped = true;
			}
			catch
			{
				// Do Nothing.
			}
			finally
			{
			}
		}

		/// <summary>
		/// BehaviorModel "X" resolves to BribeVio.XBehavior, which needs a parameterless
		/// constructor. An unknown name gives a null type, and CreateInstance then throws.
		/// </summary>
		private void _initBehaviorObject()
		{
			string typeName = "BribeVio." + this.BehaviorModel + "Behavior";
			Type behaviorType = Type.GetType(typeName);
			this.BehaviorObject = (IDropZoneBehavior)Activator.CreateInstance(behaviorType);
		}

		/// <summary>
		/// Unlike OnDrop, this has no try/catch, so a bad BehaviorModel throws out of the mouse
		/// handler.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (this.BehaviorObject == null)
			{
				this._initBehaviorObject();
			}

			this.BehaviorObject.OnDropZoneClicked(this);
		}

		/// <summary>
		/// Lets outside code tell the behavior that the mappings changed, creating the behavior
		/// first if needed.
		/// </summary>
		public void FireMappingsChanged()
		{
			if (this.BehaviorObject == null)
			{
				this._initBehaviorObject();
			}

			this.BehaviorObject.OnMappingsChanged(this);
		}

		#region -=Tooltip=-

		/// <summary>
		/// Builds a new DropZoneToolTip on every opening, so it shows current state; it needs
		/// ToolTip to be set to a ToolTip instance.
		/// </summary>
		protected override void OnToolTipOpening(ToolTipEventArgs e)
		{
			((ToolTip)this.ToolTip).Content = new DropZoneToolTip(this);
			base.OnToolTipOpening(e);
		}

		#endregion

		#endregion Base Class Overrides
	}

	/// <summary>
	/// Serves as the DataContext of a DropZoneBox; W2_DropZoneLayer fills it from the settings
	/// entries.
	/// </summary>
	public class DropZoneViewModel : DependencyObject
	{
		#region Constructors

		public DropZoneViewModel()
		{
			// LinkText is registered without metadata, so without this line it would start as
			// null.
			this.LinkText = "";
			this.EmployeePropertyMappings = new List<EmployeePropertyColumnMappings>();
		}

		#endregion Constructors

		#region Properties

		#region DependencyProperty: ShowLinkIcon

		public bool ShowLinkIcon
		{
			get
			{
				return (bool)this.GetValue(ShowLinkIconProperty);
			}
			set
			{
				this.SetValue(ShowLinkIconProperty, value);
			}
		}
		/// <summary>
		/// Registered without metadata, so the default is false.
		/// </summary>
		public static DependencyProperty ShowLinkIconProperty =
			DependencyProperty.Register("ShowLinkIcon",
										typeof(bool),
										typeof(DropZoneViewModel));

		#endregion

		#region DependencyProperty: LinkText

		public string LinkText
		{
			get
			{
				return (string)this.GetValue(LinkTextProperty);
			}
			set
			{
				this.SetValue(LinkTextProperty, value);
			}
		}
		public static DependencyProperty LinkTextProperty =
			DependencyProperty.Register("LinkText",
										typeof(string),
										typeof(DropZoneViewModel));
		#endregion

		public string DropZoneName
		{
			get;
			set;
		}

		public string Comments
		{
			get;
			set;
		}

		public string SimplePropertyName
		{
			get;
			set;
		}

		/// <summary>
		/// Not set in the constructor; it stays null until W2_DropZoneLayer assigns the comma-split
		/// list.
		/// </summary>
		public List<string> Properties
		{
			get;
			set;
		}

		public List<EmployeePropertyColumnMappings> EmployeePropertyMappings
		{
			get;
			set;
		}

		#endregion Properties
	}
}
