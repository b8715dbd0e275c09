/*
 * A data entity holding a company name, EIN and employee count as string dependency properties,
 * registered through the base class's RegisterProperty helper. Construction resets all three to
 * empty strings, and Clone copies them and EntityId from another instance.
 */
using System.Windows;

// Do not change this namespace
namespace VelriNix.F1095C.Y2018
{
	public class AleMember : VelriNix.Prototypes.AleMember
	{
		public static readonly DependencyProperty CompanyNameProperty = RegisterProperty(nameof(CompanyName), typeof(string), typeof(AleMember));
		public static readonly DependencyProperty EinProperty = RegisterProperty(nameof(Ein), typeof(string), typeof(AleMember));
		public static readonly DependencyProperty EmpCountProperty = RegisterProperty(nameof(EmpCount), typeof(string), typeof(AleMember));

		public string CompanyName
		{
			get { return (string)GetValue(CompanyNameProperty); }
			set { SetValue(CompanyNameProperty, value); }
		}

		public string Ein
		{
			get { return (string)GetValue(EinProperty); }
			set { SetValue(EinProperty, value); }
		}

		public string EmpCount
		{
			get { return (string)GetValue(EmpCountProperty); }
			set { SetValue(EmpCountProperty, value); }
		}

		public AleMember()
		{
			// Starts every instance with empty strings instead of null.
			ClearData();
		}

		public override string VisualId => Ein;

		public override void ClearData()
		{
			CompanyName = "";
			Ein = "";
			EmpCount = "";
		}

		public override void Clone(Entity original)
		{
			// The cast throws InvalidCastException if original is not an AleMember.
			var e = (AleMember)original;

			EntityId = e.EntityId;
			CompanyName = e.CompanyName;
			Ein = e.Ein;
			EmpCount = e.EmpCount;
		}
	}
}
