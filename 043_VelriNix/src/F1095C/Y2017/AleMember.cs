/*
 * Holds a company name, Ein and employee count as string dependency properties registered through
 * Entity.RegisterProperty. They are reset to empty strings on construction and can be copied from
 * another instance.
 */
using System.Windows;

namespace VelriNix.F1095C.Y2017
{
	public class AleMember : Prototypes.AleMember
	{
		// public properties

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

		// Constructor methods

		public AleMember()
		{
			// Every new instance starts with empty strings rather than null in all three
			// properties.
			ClearData();
		}

		// Virtual and abstract, even if overloaded, instance methods

		public override string VisualId
		{
			// The Ein serves as the visible identifier, so two members with the same Ein show the
			// same VisualId, and a fresh member shows an empty one.
			get { return this.Ein; }
		}

		public override void ClearData()
		{
			this.CompanyName = "";
			this.Ein = "";
			this.EmpCount = "";
		}

		public override void Clone(Entity original)
		{
			// A cast exception is thrown if original is not an AleMember; EntityId is copied along
			// with the data, so the copy keeps the original's identity.
			AleMember c = (AleMember)original;

			this.EntityId = c.EntityId;
			this.CompanyName = c.CompanyName;
			this.Ein = c.Ein;
			this.EmpCount = c.EmpCount;
		}

		// Static class field members (public first, then private)

		public static readonly DependencyProperty CompanyNameProperty =
			Entity.RegisterProperty("CompanyName", typeof(string), typeof(AleMember));

		public static readonly DependencyProperty EinProperty =
			Entity.RegisterProperty("Ein", typeof(string), typeof(AleMember));

		public static readonly DependencyProperty EmpCountProperty =
			Entity.RegisterProperty("EmpCount", typeof(string), typeof(AleMember));
	}
}
