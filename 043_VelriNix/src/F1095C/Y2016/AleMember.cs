/*
 * Holds one company entry with a name, an Ein and an employee count, all stored as strings in
 * dependency properties registered through the base class's RegisterProperty. The constructor
 * calls ClearData, so each field starts as an empty string rather than null. VisualId reports the
 * Ein, and Clone copies the EntityId and all three fields from another instance.
 */
using System.Windows;

namespace VelriNix.F1095C.Y2016
{
	public class AleMember : VelriNix.Prototypes.AleMember
	{
		public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(AleMember));
		public string CompanyName
		{
			get { return (string)GetValue(CompanyNameProperty); }
			set { SetValue(CompanyNameProperty, value); }
		}

		public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(AleMember));
		public string Ein
		{
			get { return (string)GetValue(EinProperty); }
			set { SetValue(EinProperty, value); }
		}

		public static readonly DependencyProperty EmpCountProperty = RegisterProperty("EmpCount", typeof(string), typeof(AleMember));
		public string EmpCount
		{
			get { return (string)GetValue(EmpCountProperty); }
			set { SetValue(EmpCountProperty, value); }
		}

		public AleMember()
		{
			ClearData();
		}

		//============================
		// Utility functions
		//============================
		public override string VisualId
		{
			get { return Ein; }
		}

		public override void ClearData()
		{
			CompanyName			= "";
			Ein					= "";
			EmpCount			= "";
		}

		public override void Clone(Entity original)
		{
			// The cast throws InvalidCastException if original is a different entity type, and a
			// null original fails on the first member access.
			var other = (AleMember)original;
			EntityId					= other.EntityId;
			CompanyName					= other.CompanyName;
			Ein							= other.Ein;
			EmpCount					= other.EmpCount;
		}
	}
}
