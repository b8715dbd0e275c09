/*
 * Holds one ALE member's company name, Ein and employee count as dependency properties registered
 * through the base class's RegisterProperty helper, so each value lives in the property system and
 * is read and written with GetValue and SetValue. A new instance starts with all three as empty
 * strings, VisualId shows the Ein, and Clone copies the entity id plus the three values from
 * another member.
 */
using VelriNix.Prototypes;
using System.Windows;

namespace VelriNix.F1095C.Y2020
{
    public class AleMember : VelriNix.Prototypes.AleMember
    {
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(AleMember));
        public string CompanyName
        {
            get => (string)GetValue(CompanyNameProperty);
            set => SetValue(CompanyNameProperty, value);
        }


        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(AleMember));
        public string Ein
        {
            get => (string)GetValue(EinProperty);
            set => SetValue(EinProperty, value);
        }


        public static readonly DependencyProperty EmpCountProperty = RegisterProperty("EmpCount", typeof(string), typeof(AleMember));
        public string EmpCount
        {
            get => (string)GetValue(EmpCountProperty);
            set => SetValue(EmpCountProperty, value);
        }


        public AleMember()
        {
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
            // The cast throws InvalidCastException when original is not this AleMember type.
            var clone = (AleMember)original;

            EntityId = clone.EntityId;
            CompanyName = clone.CompanyName;
            Ein = clone.Ein;
            EmpCount = clone.EmpCount;
        }
    }
}
