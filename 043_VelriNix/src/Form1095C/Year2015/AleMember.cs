/*
 * Holds the three string values of an applicable large employer member as WPF dependency
 * properties: company name, EIN and employee count. The constructor and `ClearData` reset all
 * three to empty strings. `Clone` copies them along with `EntityId` from another `AleMember`, and
 * `VisualId` exposes the EIN.
 */
using System.Windows;

namespace VelriNix.Form1095C.Year2015
{
    public class AleMember : Prototypes.AleMember
    {
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(AleMember));
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(AleMember));
        public static readonly DependencyProperty EmpCountProperty = RegisterProperty("EmpCount", typeof(string), typeof(AleMember));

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
            : base()
        {
            // Starts all three values as empty strings rather than the registered defaults.
            ClearData();
        }

        /// <summary>
        /// The visual identifier is the EIN, so it is an empty string until `Ein` is set.
        /// </summary>
        public override string VisualId { get { return Ein; } }

        public override void ClearData()
        {
            CompanyName = "";
            Ein = "";
            EmpCount = "";
        }

        public override void Clone(Entity original)
        {
            // The cast throws `InvalidCastException` when `original` is another `Entity` subtype.
            var q = (AleMember)original;
            // `EntityId` is copied as well, so the clone carries the same identity as the
            // original.
            this.EntityId = q.EntityId;
            CompanyName = q.CompanyName;
            Ein = q.Ein;
            EmpCount = q.EmpCount;
        }
    }
}
