/*
 * Mirrors CompanyPaidTaxesModel for employee-paid state taxes: four integers map to the
 * SDI_Employee, SUI, SUI2 and TrainingTax W2 box slots, next to the generic taxes of the
 * EmployeeStateTaxes screen. The constructor runs Initialize, which loads the generic taxes and
 * then reads the four slots. Save writes the generic taxes and then the four slots, so a named
 * field wins on a shared slot.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class EmployeePaidStateTaxesModel : AssignTaxFieldsModel
    {
    #region *** Properties ***

        private int m_sdi;
        private int m_sui;
        private int m_sui2;
        private int m_trainingTax;

        public EmployeePaidStateTaxesModel()
            : base(DataTypes.PayrollFieldMappingScreenType.EmployeeStateTaxes)
        {

            Initialize();
        }
        
        #region *** Accessors ***

        public virtual int SDI
        {
            get
            {
                return m_sdi;
            }
            set
            {
                m_sdi = value;
            }
        }

        public virtual int SUI
        {
            get
            {
                return m_sui;
            }
            set
            {
                m_sui = value;
            }
        }

        public virtual int SUI2
        {
            get
            {
                return m_sui2;
            }
            set
            {
                m_sui2 = value;
            }
        }

        public virtual int TrainingTax
        {
            get
            {
                return m_trainingTax;
            }
            set
            {
                m_trainingTax = value;
            }
        }
        #endregion
    #endregion

    #region *** Methods ***

        public override void Initialize()
        {
            // Must run first because it sets m_w2Info, which the four reads below depend on.
            base.Initialize();
            this.SDI = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SDI_Employee];
            this.SUI = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUI];
            this.SUI2 = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUI2];
            this.TrainingTax = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.TrainingTax];
        }


        public override void Save()
        {
            base.Save();
            // In an unchecked context a value outside 0 to 65535 wraps under the ushort cast; for
            // example 65536 is stored as 0.
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SDI_Employee] = (ushort)this.SDI;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUI] = (ushort)this.SUI;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUI2] = (ushort)this.SUI2;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.TrainingTax] = (ushort)this.TrainingTax;
        }

        /// <summary>
        /// The copy reloads from the W2 defaults in its constructor before the initializer sets the
        /// four values. It shares this model's generic tax list rather than copying it.
        /// </summary>
        public override object Clone()
        {
            EmployeePaidStateTaxesModel model = new EmployeePaidStateTaxesModel()
            {
                SDI = m_sdi,
                SUI = m_sui,
                SUI2 = m_sui2,
                TrainingTax = m_trainingTax,
                m_genericTaxesToDisplay = m_genericTaxesToDisplay
            };
            return model;
        }
        #endregion
    }
}
