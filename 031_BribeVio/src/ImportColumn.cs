/*
 * Describes one column of imported data with WPF dependency properties, so the UI can bind to it.
 * These are its name, its position, and whether a drop zone has accepted it. DropZoneBox.OnDrop
 * sets IsMapped to true once the behavior accepts the link.
 */
namespace BribeVio
{
	using System.Windows;
	using System.Windows.Controls;

	#region Mapping_Mode.xaml

	public class ImportColumn : DependencyObject
	{
		#region DependencyProperty: IsMapped

		public bool IsMapped
		{
			get
			{
				return (bool)this.GetValue(IsMappedProperty);
			}
			set
			{
				this.SetValue(IsMappedProperty, value);
			}
		}
		/// <summary>
		/// Registered without metadata, so a new column starts unmapped (false).
		/// </summary>
		public static DependencyProperty IsMappedProperty =
			DependencyProperty.Register("IsMapped",
										typeof(bool),
										typeof(ImportColumn));

		#endregion

		#region DependencyProperty: ColumnName

		public string ColumnName
		{
			get
			{
				return (string)this.GetValue(ColumnNameProperty);
			}
			set
			{
				this.SetValue(ColumnNameProperty, value);
			}
		}
		public static DependencyProperty ColumnNameProperty =
			DependencyProperty.Register("ColumnName",
										typeof(string),
										typeof(ImportColumn));

		#endregion

		#region DependencyProperty: ColumnIndex

		public int ColumnIndex
		{
			get
			{
				return (int)this.GetValue(ColumnIndexProperty);
			}
			set
			{
				this.SetValue(ColumnIndexProperty, value);
			}
		}
		/// <summary>
		/// Registered without metadata, so the index defaults to 0 until it is set.
		/// </summary>
		public static DependencyProperty ColumnIndexProperty =
			DependencyProperty.Register("ColumnIndex",
										typeof(int),
										typeof(ImportColumn));

		#endregion

		/// <summary>
		/// Returns the column name, which is null if ColumnName has never been set.
		/// </summary>
		public override string ToString()
		{
			return this.ColumnName;
		}
	}

	#endregion
}
