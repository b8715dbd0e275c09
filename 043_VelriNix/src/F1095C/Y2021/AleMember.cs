/*
 * Holds one member's company name, EIN and employee count as string dependency properties, and
 * reports the EIN as its visual id. The constructor calls ClearData, which sets all three to empty
 * strings. Clone copies the entity id and all three values from another instance.
 */
using System;
using System.Windows;

namespace VelriNix.F1095C.Y2021
{
	public class AleMember : VelriNix.Prototypes.AleMember
	{
		public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName",typeof(String),typeof(AleMember));
		public static readonly DependencyProperty EinProperty = RegisterProperty("Ein",typeof(String),typeof(AleMember));
		public static readonly DependencyProperty EmpCountProperty = RegisterProperty("EmpCount",typeof(String),typeof(AleMember));
		public String CompanyName
		{
			get {return (String)GetValue(CompanyNameProperty);}
			set {SetValue(CompanyNameProperty,value);}
		}
		public String Ein
		{
			get {return (String)GetValue(EinProperty);}
			set {SetValue(EinProperty,value);}
		}
		public String EmpCount
		{
			get {return (String)GetValue(EmpCountProperty);}
			set {SetValue(EmpCountProperty,value);}
		}

		public override String VisualId
		{
			get {return Ein;}
		}

		public AleMember() {ClearData();}

		public override void ClearData()
		{
			CompanyName = "";
			Ein = "";
			EmpCount = "";
		}

		public override void Clone(Entity original)
		{
			// The cast throws InvalidCastException when original is any other Entity type.
			AleMember original_ = (AleMember)original;
			EntityId = original_.EntityId;
			CompanyName = original_.CompanyName;
			Ein = original_.Ein;
			EmpCount = original_.EmpCount;
		}
	}
}
