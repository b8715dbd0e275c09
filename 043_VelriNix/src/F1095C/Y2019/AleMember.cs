/*
 * Stores a company name, Ein and employee count as dependency properties on a subclass of the
 * shared AleMember prototype. The constructor calls ClearData, so all three begin as empty
 * strings. VisualId shows the Ein, and Clone copies the entity id and the three strings from
 * another instance.
 */
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix.F1095C.Y2019
{
    public class AleMember : VelriNix.Prototypes.AleMember
    {
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(AleMember));
        public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(AleMember));
        public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }
        public static readonly DependencyProperty EmpCountProperty = RegisterProperty("EmpCount", typeof(string), typeof(AleMember));
        public string EmpCount { get { return (string)GetValue(EmpCountProperty); } set { SetValue(EmpCountProperty, value); } }

        public AleMember() : base()
        {
            ClearData();
        }
        
        public override string VisualId
        {
            // Returns an empty string until Ein is set, because ClearData sets it to "".
            get { return Ein; }
        }

        public override void ClearData()
        {
            CompanyName = "";
            Ein = "";
            EmpCount = "";
        }

        public override void Clone(Entity original)
        {
            // The cast throws InvalidCastException unless original is this Y2019 AleMember type.
            AleMember o = (AleMember)original;
            this.EntityId = o.EntityId;
            this.CompanyName = o.CompanyName;
            this.Ein = o.Ein;
            this.EmpCount = o.EmpCount;
        }
    }
}
