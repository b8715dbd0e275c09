/*
 * Serves as the abstract base for text-box columns whose cells hold a parsed value of type T. The
 * parser, the edit and display format providers, and the custom format strings are stored in the
 * internal style, read as SageParsedTextBoxStyle<T>. Each setter writes only when the value
 * differs, then calls an On…Changed method that invokes the matching SafeDelegate field and then
 * Invalidate. Getters fall back to defaults: a new P for the parser, and the abstract
 * DefaultEditFormatProvider and DefaultDisplayFormatProvider that subclasses supply. Format
 * providers must be ICloneable, because the getters hand out clones.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a column whose cell values are based on a typed data
	/// This class is used as an intermediary class for derived column classes
	/// </summary>
	//####################################################################################################
	[ToolboxItem(false)]
	public abstract class SageParsedTextBoxGridColumn<T,P> : SageTextBoxGridColumn, ISageParsedTextBox<T>
		where T : struct, IComparable<T>
		where P : class, ISageParser<T>, new()
	{
		private SafeDelegate m_parserChanged;
		private SafeDelegate m_editFormatProviderChanged;
		private SafeDelegate m_displayFormatProviderChanged;
		private SafeDelegate m_customEditFormatChanged;
		private SafeDelegate m_customDisplayFormatChanged;

		//*******************************************************************
		protected SageParsedTextBoxGridColumn(DataGridViewCell newCellTemplate)
			: base(newCellTemplate)
		{	
		}
		#region ****** Properties ******
		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISageParser<T> Parser
		{
			get
			{
				// With no stored parser, each read builds a fresh P through DefaultParser, so two
				// reads return different instances. Storing null restores this fallback.
				return (InternalParsedEditStyle.Parser == null) ? DefaultParser : InternalParsedEditStyle.Parser;
			}
			set
			{
				// The comparison is by reference against the stored parser, not the getter.
				// Assigning the same instance again is ignored, while assigning any new instance
				// fires ParserChanged.
				if (InternalParsedEditStyle.Parser != value)
				{
					InternalParsedEditStyle.Parser = value;
					OnParserChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider EditFormatProvider
		{
			get
			{
				IFormatProvider propertyValue = InternalParsedEditStyle.EditFormatProvider;

				// A stored provider takes priority; the subclass default is used only when none is
				// stored.
				if (propertyValue == null)
					propertyValue = DefaultEditFormatProvider;

				if (propertyValue != null)
				{
					ICloneable ret = propertyValue as ICloneable;
					// This throws InvalidConstraintException when the stored or default provider
					// cannot be cloned, so a subclass default must implement ICloneable.
					if (!(propertyValue is ICloneable))
						throw new InvalidConstraintException("Format Provider must support IClonable");
					// Callers get a copy, so changes they make do not reach the stored provider.
					// For NumberFormatInfo, Clone also returns a writable copy even when the
					// source, such as a culture's format, is read-only.
					propertyValue = ret.Clone() as IFormatProvider;
				}

				return propertyValue;
			}
			set
			{
				if (EditFormatProvider != value)
				{
					// Null is accepted and clears the stored provider, letting the getter fall
					// back to the default. A non-null value must be cloneable because the getter
					// clones it.
					if ((value != null) && !(value is ICloneable))
						throw new InvalidConstraintException("Format Provider must support IClonable");
					// The getter clones whatever is stored here on each read.
					InternalParsedEditStyle.EditFormatProvider = value;
                    OnEditFormatProviderChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider DisplayFormatProvider
		{
			get
			{
				IFormatProvider propertyValue = InternalParsedEditStyle.DisplayFormatProvider;

				// The fallback and clone rules are the same as for EditFormatProvider.
				if (propertyValue == null)
					propertyValue = DefaultDisplayFormatProvider;

				if (propertyValue != null)
				{
					ICloneable ret = propertyValue as ICloneable;
					if (!(propertyValue is ICloneable))
						throw new InvalidConstraintException("Format Provider must support IClonable");
					propertyValue = ret.Clone() as IFormatProvider;
				}

				return propertyValue;
			}
			set
			{
				if (DisplayFormatProvider != value)
				{
					// As with the edit provider, null clears the stored value and anything else
					// must be ICloneable.
					if ((value != null) && !(value is ICloneable))
						throw new InvalidConstraintException("Format Provider must support IClonable");
					InternalParsedEditStyle.DisplayFormatProvider = value;
                    OnDisplayFormatProviderChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Appearance")]
		[Description("custom format string to use when in display mode")]
		[Localizable(true)]
		[DefaultValue(null)]
		public string CustomDisplayFormat
		{
			get { return InternalParsedEditStyle.CustomDisplayFormat; }
			set
			{
				// String inequality compares text. Assigning the same format does nothing, while
				// null and an empty string count as different and fire the event.
				if (value != InternalParsedEditStyle.CustomDisplayFormat)
				{
					InternalParsedEditStyle.CustomDisplayFormat = value;
                    OnCustomDisplayFormatChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Appearance")]
		[Description("custom format string to use when entering edit mode")]
		[Localizable(true)]
		[DefaultValue(null)]
		public string CustomEditFormat
		{
			get { return InternalParsedEditStyle.CustomEditFormat; }
			set
			{
				// The same string comparison rule applies as for CustomDisplayFormat.
				if (value != InternalParsedEditStyle.CustomEditFormat)
				{
					InternalParsedEditStyle.CustomEditFormat = value;
                    OnCustomEditFormatChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public new SageParsedTextBoxStyle<T> ExtendedParsedEditStyle
		{
			// This is null when ExtendedStyle is not a SageParsedTextBoxStyle<T>.
			get { return ExtendedStyle as SageParsedTextBoxStyle<T>; }
			set { ExtendedStyle = value; }
		}

		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		internal new SageParsedTextBoxStyle<T> InternalParsedEditStyle
		{
			// Every property in this class dereferences this cast, so InternalStyle must be a
			// SageParsedTextBoxStyle<T> or a subclass.
			get { return InternalStyle as SageParsedTextBoxStyle<T>; }
			set { InternalStyle = value; }
		}

		//*******************************************************************
		protected virtual void OnDisplayFormatProviderChanged(EventArgs eventArgs)
		{
			// The null-conditional call skips notification while no handler has been added,
			// because the field starts out null. Subscribers run before Invalidate.
			m_displayFormatProviderChanged?.Invoke(this, eventArgs);
            Invalidate();
		}

		//*******************************************************************
		protected virtual void OnEditFormatProviderChanged(EventArgs eventArgs)
		{
			m_editFormatProviderChanged?.Invoke(this, eventArgs);
            Invalidate();
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Edit Format Provider changes")]
		protected event EventHandler EditFormatProviderChanged
		{
			add { m_editFormatProviderChanged = SafeDelegate.CombineUnique(m_editFormatProviderChanged, value); }
			remove { m_editFormatProviderChanged = SafeDelegate.Remove(m_editFormatProviderChanged, value); }
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Display Format Provider changes")]
		protected event EventHandler DisplayFormatProviderChanged
		{
			add { m_displayFormatProviderChanged = SafeDelegate.CombineUnique(m_displayFormatProviderChanged, value); }
			remove { m_displayFormatProviderChanged = SafeDelegate.Remove(m_displayFormatProviderChanged, value); }
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Parser property changes")]
		public event EventHandler ParserChanged
		{
			add { m_parserChanged = SafeDelegate.CombineUnique(m_parserChanged, value); }
			remove { m_parserChanged = SafeDelegate.Remove(m_parserChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnParserChanged(EventArgs args)
		{
			m_parserChanged?.Invoke(this, args);
            Invalidate();
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Custom display format changes")]
		public event EventHandler CustomDisplayFormatChanged
		{
			add { m_customDisplayFormatChanged = SafeDelegate.CombineUnique(m_customDisplayFormatChanged, value); }
			remove { m_customDisplayFormatChanged = SafeDelegate.Remove(m_customDisplayFormatChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnCustomDisplayFormatChanged(EventArgs args)
		{
			m_customDisplayFormatChanged?.Invoke(this, args);
            Invalidate();
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Custom Edit format changes")]
		public event EventHandler CustomEditFormatChanged
		{
			add { m_customEditFormatChanged = SafeDelegate.CombineUnique(m_customEditFormatChanged, value); }
			remove { m_customEditFormatChanged = SafeDelegate.Remove(m_customEditFormatChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnCustomEditFormatChanged(EventArgs args)
		{
			m_customEditFormatChanged?.Invoke(this, args);
            Invalidate();
		}
		#endregion

		//*******************************************************************
		protected virtual ISageParser<T> DefaultParser
		{
			// The new() constraint on P guarantees a public parameterless constructor. A new
			// instance is returned on every call.
			get { return new P(); }
		}

		//*******************************************************************
		protected abstract IFormatProvider DefaultEditFormatProvider
		{
			// This must return null or an ICloneable provider, or the EditFormatProvider getter
			// throws.
			get;
		}

		//*******************************************************************
		protected abstract IFormatProvider DefaultDisplayFormatProvider
		{
			// The same requirement applies here, enforced by the DisplayFormatProvider getter.
			get;
		}
	}
}
