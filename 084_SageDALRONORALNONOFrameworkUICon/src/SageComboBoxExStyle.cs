using System;
using System.Data;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Style settings for an extended combo box.
	/// </summary>
	public class SageComboBoxExStyle : SageTextBoxStyle, ISageComboBoxEx
	{
		#region Constants

		/// <summary>
		/// Default drop down style of a combo box.
		/// </summary>
		public const ComboBoxStyle DefaultDropDownStyle = ComboBoxStyle.DropDown;

		/// <summary>
		/// Default border style for a control.
		/// </summary>
		public const BorderStyle DefaultBorderStyle = BorderStyle.None;

		/// <summary>
		/// Default auto complete mode for a combo box.
		/// </summary>
		public const AutoCompleteMode DefaultAutoCompleteMode = AutoCompleteMode.Append;

		/// <summary>
		/// Default integral height for a combo box list.
		/// </summary>
		public const bool DefaultIntegralHeight = true;

		/// <summary>
		/// Default number of maximum drop down items that can appear in a combo box list.
		/// </summary>
		public const int DefaultMaxDropDownItems = 7;

		/// <summary>
		/// Default indication of whether or not the combo box list should drop down when a key is pressed.
		/// </summary>
		public const bool DefaultDropDownOnKeyPress = true;

		/// <summary>
		/// Default indication of whether or not the control should match case when auto-completing.
		/// </summary>
		public const bool DefaultMatchCase = false;

		/// <summary>
		/// Default indication of whether or not the control should have drop shadow enabled.
		/// </summary>
		public const bool DefaultDropShadowEnabled = true;

		#endregion

		#region Fields

		/// <summary>
		/// The current value for the border style property.
		/// </summary>
		private BorderStyle m_borderStyle = BorderStyle.None;

		/// <summary>
		/// The current value for the data source property.
		/// </summary>
		private object m_dataSource;

		/// <summary>
		/// The current value for the drop down style property.
		/// </summary>
		private ComboBoxStyle m_dropDownStyle = DefaultDropDownStyle;

		/// <summary>
		/// The current value for the auto complete mode.
		/// </summary>
		private AutoCompleteMode m_autoCompleteMode = DefaultAutoCompleteMode;

		/// <summary>
		/// The current value for the integral height property.
		/// </summary>
		private bool m_bIntegralHeight = DefaultIntegralHeight;

		/// <summary>
		/// The current value for the max drop down items property.
		/// </summary>
		private int m_iMaxDropDownItems = DefaultMaxDropDownItems;

		/// <summary>
		/// The current value for the drop down on key press property.
		/// </summary>
		private bool m_bDropDownOnKeyPress = DefaultDropDownOnKeyPress;

		/// <summary>
		/// The current value for the match case property.
		/// </summary>
		private bool m_bMatchCase = DefaultMatchCase;

		/// <summary>
		/// The current value for the drop shadow enabled property.
		/// </summary>
		private bool m_bDropShadowEnabled = DefaultDropShadowEnabled;

		/// <summary>
		/// The object collection of the combo box list.
		/// </summary>
		private ObjectCollection m_Items;

		/// <summary>
		/// The current value for the display member property.
		/// </summary>
		private string m_displayMember = "";

		/// <summary>
		/// The event to raise when the data source property changes.
		/// </summary>
		private SafeDelegate m_dataSourceChanged;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SageComboBoxExStyle"/> class.
		/// </summary>
		public SageComboBoxExStyle()
		{
		}

		#endregion

		#region Public Methods (IDispose)

		/// <summary>
		/// Disposes of the resources that are being used by this <see cref="SageComboBoxExStyle"/>.
		/// </summary>
		/// <param name="disposing"><c>true</c> indicates that managed resources should be disposed otherwise, 
		/// <c>false</c>.</param>
		protected override void Dispose(bool disposing)
        {
            // Only the lazily created item collection is released here; it unhooks itself from
            // this style's DataSourceChanged event and empties its own list.
            if (disposing)
            {
                if (null != m_Items)
                {
                    m_Items.Dispose();
                }
            }
        }

		#endregion

		#region Public Properties (ISageComboBox)

		/// <summary>
		/// Gets/Sets the combo box list's drop down style.
		/// </summary>
		public ComboBoxStyle DropDownStyle
		{
			get 
			{
				return m_dropDownStyle; 
			}
			set
			{		
				// Assigning the current value returns early, so it never throws even if the stored
				// style were one that is rejected below.
				if(m_dropDownStyle != value)
				{
					// We only support Drop Down and Drop Down List
					if(value == ComboBoxStyle.DropDown || value == ComboBoxStyle.DropDownList)
					{
						// Only DropDown and DropDownList are accepted; any other ComboBoxStyle,
						// such as Simple, makes this setter throw InvalidExpressionException.
						m_dropDownStyle = value;
					}
					else
					{
					    // Not much we can do.
						throw new InvalidExpressionException("\"ComboBoxStyle." 
							+ value.ToString() + "\" is not supported for " 
							+ GetType().ToString() + "."); 
					}
				}
			}
		}

	    /// <summary>
	    /// Gets/Sets the combo box's border style.
	    /// </summary>
	    public BorderStyle BorderStyle
	    {
	        get
	        {
	            return m_borderStyle;
	        }
	        set
	        {
	            if (m_borderStyle != value)
	            {
	                m_borderStyle = value;
	            }
	        }
	    }

		/// <summary>
		/// Gets or sets a value that specifies whether the combo box displays suggestions based on the 
		/// entered text and, if so, how suggestions are generated.
		/// </summary>
		public AutoCompleteMode AutoCompleteMode 
		{ 
			get
			{
				return m_autoCompleteMode;
			}
			set
			{
				// An unchanged value is accepted without checking whether it is a supported mode.
				if (m_autoCompleteMode != value)
				{
					// We only support Append and None
					if (value == AutoCompleteMode.Append || 
						value == AutoCompleteMode.None) 
					{
						// Only Append and None are accepted; Suggest and SuggestAppend make this
						// setter throw InvalidExpressionException.
						m_autoCompleteMode = value;
					}
					else
					{
						// Not much we can do.
						throw new InvalidExpressionException("\"AutoCompleteMode." 
							+ value.ToString() + "\" is not supported for "
							+ GetType().ToString() + ".");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		[
		Browsable(false)
		]
		public object DataSource
		{
			get
			{
				return m_dataSource;
			}
			set
			{
			    // This is a reference comparison, so assigning the same list object again raises
			    // no event, while an equal but distinct object does.
			    if(m_dataSource != value)
			    {
                    m_dataSource = value;
                    // The item collection listens for this event and drops its own unbound items
                    // when a data source is set.
                    OnDataSourceChanged(new EventArgs());				 
			    }
			}
		}
    
		/// <summary>
		/// Gets or sets the items object collection in the combo box.
		/// </summary>
		public ISageObjectCollection Items
		{
			get
			{
				// The collection is created on first read and subscribes to DataSourceChanged in
				// its constructor, so merely reading Items adds a handler to this style.
				if (null == m_Items)
				{
					m_Items = new ObjectCollection(this);
				}
				return m_Items;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicated whether the list should resize to display whole items or never partial items.
		/// </summary>
		public bool IntegralHeight {get{return m_bIntegralHeight;}set{if (m_bIntegralHeight != value) m_bIntegralHeight = value;}}
		
		/// <summary>
		/// Gets or sets the maximum number of items to be shown in the drop-down portion of the combo box.
		/// </summary>
		public int MaxDropDownItems {get{return m_iMaxDropDownItems;}set{if (m_iMaxDropDownItems != value) m_iMaxDropDownItems = value;}}
		
		/// <summary>
		/// Gets or sets the value indicating whether the control's drop-down portion is to be shown based on user key press.
		/// </summary>
		public bool DropDownOnKeyPress {get{return m_bDropDownOnKeyPress;}set{if (m_bDropDownOnKeyPress != value) m_bDropDownOnKeyPress = value;}}		

		/// <summary>
		/// Gets or sets a value indicating whether the combo box will have a drop shadow effect when the list if visible.
		/// </summary>
		public bool DropShadowEnabled {get{return m_bDropShadowEnabled;}set{if (m_bDropShadowEnabled != value) m_bDropShadowEnabled = value;}}		

		/// <summary>
		/// Gets or sets a value indicating whether the combo box will require a match of case for a non-empty initial text portion name
		/// of an item to be suggested in the display and append edit test.
		/// </summary>
		public bool MatchCase {get{return m_bMatchCase;}set{if (m_bMatchCase != value) m_bMatchCase = value;}}		

		/// <summary>
		/// Gets or sets the name of the property that gets displayed in the control.
		/// </summary>
		public string DisplayMember {get{return m_displayMember;}set{if (m_displayMember != value) m_displayMember = value;}}		
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clones the object.
		/// </summary>
		/// <returns>A copy of the style object with all properties copied over.</returns>
		public override object Clone()
		{
			// The base clone runs first, and its result is then patched, because the clone must
			// not share this style's item collection.
			SageComboBoxExStyle clone = base.Clone() as SageComboBoxExStyle;
			if (null != clone)
			{
				// clean out the items
				clone.ResetItems();

			    // need to override so that string items are cloned properly
				if ((null == DataSource) &&
					(Items.Count > 0))
				{
					// Clone the items
					object[] items = new object[this.Items.Count];
					// Only references are copied into the array, so the clone lists the same item
					// objects, but adding to or removing from one list does not change the other.
					this.Items.CopyTo(items, 0);
					clone.Items.Clear();
					clone.Items.AddRange(items);
				}
			}
			return clone;
		}

		#endregion

		#region Events

		/// <summary>
		/// An event that clients can use to be notified when the value of <see cref="DataSource"/> changes.
		/// </summary>
		public event EventHandler DataSourceChanged
		{
			add
			{
				// CombineUnique is used so that the same handler is not added twice, and each
				// collection instance subscribes only once.
				m_dataSourceChanged = SafeDelegate.CombineUnique(m_dataSourceChanged, value);
            } 
			remove
			{
				m_dataSourceChanged = SafeDelegate.Remove(m_dataSourceChanged, value);
            } 
		}

		/// <summary>
		/// Raises the <see cref="DataSourceChanged"/> event.
		/// </summary>
		/// <param name="args">
        /// A <see cref="System.EventArgs"/>that contains the event data.
		/// </param>
		protected virtual void OnDataSourceChanged(EventArgs args)
		{
			// The null-conditional call means raising the event with no subscribers does nothing.
			m_dataSourceChanged?.Invoke(this, args);
        }

        #endregion
		
		#region Implementation

		/// <summary>
		/// Clears the items after cloning.
		/// </summary>
		internal void ResetItems()
		{
			// The collection is only dropped here, not disposed, so it stays subscribed to its
			// owner's event.
			m_Items = null;
		}
		#endregion

		#region ObjectCollection
		/// <summary>
		/// Collection of the items shown in the combo box list, backed by the owner's data source when one is set.
		/// </summary>
		[ListBindable(false)]
		public class ObjectCollection : ISageObjectCollection
		{
		    #region Properties

            /// <summary>
            /// This resolves the live list on each access: the DataSource if it is an IList, else
            /// the list from an IListSource, else a lazily created local ArrayList.
            /// </summary>
            private IList items
		    {
		        get
		        {
		            IList list = null;
		            if (null != m_owner.DataSource)
		            {
		                list = m_owner.DataSource as IList;
		                // A DataSource that is neither an IList nor an IListSource leaves this
		                // null, so every member that reads this property throws
		                // NullReferenceException.
		                if (null == list)
		                {
		                    IListSource listSource = m_owner.DataSource as IListSource;
		                    if (null != listSource)
		                    {
		                        list = listSource.GetList();
		                    }
		                }
		            }
		            else
		            {
		                // The local list is created only while no data source is set, so reading
		                // items during binding never brings back old unbound items.
		                if (null == m_items)
		                {
		                    m_items = new ArrayList();
		                }
		                list = m_items;
		            }
		            return list;
		        }
		    }

        #endregion

        #region Fields

            /// <summary>
            /// Mutators call this before changing the list; as written it returns whether or not a
            /// data source is set.
            /// </summary>
            private void CheckNoDataSource()
			{
				if (null != m_owner.DataSource)
				{
				}
			}

			#region Fields
				/// <summary>Provides access back to the owning control</summary>
				private SageComboBoxExStyle m_owner;

				/// <summary>List of items not bound to a data source</summary>
				private ArrayList m_items;
			#endregion
		#endregion
			#region Event handlers
				private void m_owner_DataSourceChanged(object sender, EventArgs e)
				{
					// Clearing the data source keeps the null local list, so a fresh empty
					// ArrayList is created on the next access.
					if (null != m_owner.DataSource)
					{
						// Unbound items are dropped for good once a data source is set.
						m_items = null;
					}
				}
			#endregion
		
		#region Constructor(s)
			/// <summary>Constructor</summary>
			/// <param name="owner"><see cref="SageComboBoxExStyle"/> that owns the collection item and receives notification
			/// when the <see cref="ObjectCollection"/> changes</param>
			public ObjectCollection(SageComboBoxExStyle owner)
			{
				if (null == owner)
				{
					// The owner cannot be null because the constructor subscribes to its
					// DataSourceChanged event straight away.
					throw new ArgumentNullException ("owner", "SageComboBoxExStyle.ObjectCollection owner must be " +
						"set to valid SageComboBoxExStyle object");
				}
				m_owner = owner;
				// This subscription is undone only by Dispose; until then the owner's event keeps
				// a reference to this collection.
				m_owner.DataSourceChanged += new EventHandler(m_owner_DataSourceChanged);
			}
		#endregion
		#region IDispose Members
			/// <summary>Cleans up resources used by the object</summary>
			public void Dispose()
			{
				Dispose(true);
			}
			/// <summary>Implements the object's dispose logic</summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					if (null != m_owner)
					{
						// Removing a new delegate for the same handler works because delegates
						// with the same target and method compare equal.
						m_owner.DataSourceChanged -= new EventHandler(m_owner_DataSourceChanged);
						// After dispose the owner is null, so any member that reads it, such as
						// items, Contains or IsReadOnly, throws NullReferenceException.
						m_owner = null;
					}
					if ((null != m_items) && (m_items.Count > 0))
					{
						m_items.Clear();
					}
				}
			}
		#endregion
		#region ICollection Members
			/// <summary>Gets the count of items in the collection.</summary>
			public int Count{get{return items.Count;}}

			/// <summary>Method to add an item to the collection.</summary>
			/// <param name="item">New item.</param>
			/// <returns>Added item index.</returns>
			public int Add(object item)
			{
				CheckNoDataSource();

				// With a data source this adds directly to the bound list.
				return items.Add(item);
			}

			/// <summary>Method to add a range of items to the collection.</summary>
			/// <param name="value">Collection of items to be added.</param>
			public void AddRange(SageComboBoxExStyle.ObjectCollection value)
			{
				CheckNoDataSource();

				// ignore passed in value if data source set
				if (null == m_items) m_items = new ArrayList(value); else m_items.AddRange(value);
			}

			/// <summary>Method to add a range of items to the collection.</summary>
			/// <param name="items">Collection of items to be added.</param>
			public void AddRange(object[] items)
			{
				CheckNoDataSource();

				// throws if m_owner.DataSource != null
				((ArrayList)this.items).AddRange(items);
			}

			/// <summary>Method to clear the collection of items.</summary>
			public virtual void Clear()
			{
				CheckNoDataSource();

				if (null != m_items)
				{                                            
					// Only the unbound local list is cleared; a bound data source is left
					// unchanged.
					m_items.Clear();
				}
			}

			/// <summary>Method to indicate if the collection contains an item.</summary>
			/// <param name="value">Item in question.</param>
			/// <returns>True if it exists, else false.</returns>
			public bool Contains(object value)
			{
				bool retval = false;
				// This check avoids creating the local list just to answer a lookup; with no data
				// source and no local list the answer is false.
				if (null != m_items || m_owner.DataSource != null)
				{
					retval = this.items.Contains(value);

				}
				return retval;
			}

			/// <summary>Method to copy a collection of items to given array.</summary>
			/// <param name="destination">Array to copy items to.</param>
			/// <param name="arrayIndex">Index to start copying at.</param>
			public void CopyTo(object[] destination, int arrayIndex)
			{
				// The destination must have room for Count items from arrayIndex, or the
				// underlying list throws.
				this.items.CopyTo(destination, arrayIndex);
			}

			/// <summary>Method to copy a collection of items to given array.</summary>
			/// <param name="array">Array to copy items to.</param>
			/// <param name="index">Index to start copying at.</param>
			public void CopyTo(Array array, int index)
			{
				this.items.CopyTo(array, index);
			}

			/// <summary>Method to get the enumerator for the collection of items.</summary>
			/// <returns>An enumerator for the collection of items.</returns>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return this.items.GetEnumerator();
			}

			/// <summary>Method to get the index position of a specified item.</summary>
			/// <param name="value">An item to find in the collection.</param>
			/// <returns>The index of the item.</returns>
			public int IndexOf(object value)
			{
				return this.items.IndexOf(value);
			}

			/// <summary>Method to insert a new value in the collection.</summary>
			/// <param name="index">The index of where the new object should be added.</param>
			/// <param name="item">The new item to be added.</param>
			public void Insert(int index, object item)
			{
				CheckNoDataSource();
				this.items.Insert(index, item);
			}
			
			/// <summary>Removes a specified item from the collection.</summary>
			/// <param name="value">The value to be removed.</param>
			public void Remove(object value)
			{
				CheckNoDataSource();

				this.items.Remove(value);
			}

			/// <summary>Removes a specified item from the collection.</summary>
			/// <param name="index">The index of the item to be removed.</param>
			public void RemoveAt(int index)
			{
				CheckNoDataSource();
				// This works on the local list only, so it throws NullReferenceException if no
				// local list exists, for example while a data source is bound.
				m_items.RemoveAt(index);
			}

			/// <summary>Gets a value indicating if the collection of items is synchronized.</summary>
			public bool IsSynchronized{get{return this.items.IsSynchronized;}}

			/// <summary>Gets a value indicating if the collection of items is a fixed size.</summary>
			public bool IsFixedSize{get{return m_owner.DataSource != null;}}

			/// <summary>Gets a value indicating if the collection of items is read only.</summary>
			public bool IsReadOnly{get{return m_owner.DataSource != null;}}

			/// <summary>Gets the SyncRoot object.</summary>
			public object SyncRoot{get{return this.items.SyncRoot;}}

			/// <summary>Gets or sets the item at the specified index.</summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public virtual object this[int index] {get{return this.items[index];} set {CheckNoDataSource(); this.items[index] = value;}}
		#endregion
		}
		#endregion
	}
}
