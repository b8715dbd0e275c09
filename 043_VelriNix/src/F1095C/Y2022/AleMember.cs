/*
 * Holds an ALE member's company name, EIN and employee count as string dependency properties, with
 * reset and copy logic covering those three fields. The constructor clears them, so a new member
 * starts with empty strings rather than null.
 */
using System.Windows;

namespace VelriNix.F1095C.Y2022
{
    public class AleMember : VelriNix.Prototypes.AleMember
    {
        #region Dependency properties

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

        #endregion

        #region Construction

        public AleMember() : base() { ClearData(); }

        #endregion

        #region Visual id

        /// <summary>
        /// The EIN is the visual id, so it stays empty until an EIN is set.
        /// </summary>
        public override string VisualId { get { return Ein; } }

        #endregion

        #region Clear data function

        public override void ClearData()
        {
            CompanyName = "";

            Ein = "";

            EmpCount = "";
        }

        #endregion

        public override void Clone(VelriNix.Entity original)
        {
            // This throws InvalidCastException unless original is this Y2022 AleMember type; the
            // base prototype type is not enough.
            AleMember member = (AleMember)original;

            // EntityId is copied too, so the copy carries the original's identity.
            EntityId = member.EntityId;

            CompanyName = member.CompanyName;

            Ein = member.Ein;

            EmpCount = member.EmpCount;
        }
    }
}
