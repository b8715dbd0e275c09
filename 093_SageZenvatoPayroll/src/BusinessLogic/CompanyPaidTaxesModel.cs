/*
 * Holds the company-paid tax settings of the payroll setup wizard as seven integers copied from
 * fixed slots of the shared W2 box array, next to the generic tax list kept by
 * AssignTaxFieldsModel. The constructor passes the CompanyTaxes screen to the base and then runs
 * Initialize, which loads the generic taxes before it reads the seven slots. Save writes the
 * generic taxes first and the seven slots after them, so a named field wins if a generic tax maps
 * to the same slot. Values stay in memory only until Save is called.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class CompanyPaidTaxesModel : AssignTaxFieldsModel
    {
    #region *** Properties ***

        private int m_futa;
        private int m_suta;
        private int m_suta2;
        private int m_sdi;
        private int m_stateTrainingTax;
        private int m_stateSpecialA;
        private int m_stateSpecialB;
        

        /// <summary>
        /// This is the model for the form CompanyPaidTaxesBasic in the payroll setup wizard.
        /// This model has a reference to the single tax being displayed plus the elements of the
        /// user control the allows the user to specify extended education tips and task force levy.
        /// </summary>
        public CompanyPaidTaxesModel() : base(DataTypes.PayrollFieldMappingScreenType.CompanyTaxes)
        {
            // Runs after the base constructor has stored the screen type, which
            // LoadGenericTaxFields needs to pick the generic taxes for this screen.
            Initialize();
        }

        #region *** Accessors ***

        public virtual int FUTA
        {
            get
            {
                return m_futa;
            }
            set
            {
                m_futa = value;
            }
        }

        public virtual int SUTA
        {
            get
            {
                return m_suta;
            }
            set
            {
                m_suta = value;
            }
        }

        public virtual int SUTA2
        {
            get
            {
                return m_suta2;
            }
            set
            {
                m_suta2 = value;
            }
        }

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

        public virtual int StateTrainingTax
        {
            get
            {
                return m_stateTrainingTax;
            }
            set
            {
                m_stateTrainingTax = value;
            }
        }

        public virtual int StateSpecialA
        {
            get
            {
                return m_stateSpecialA;
            }
            set
            {
                m_stateSpecialA = value;
            }
        }

        public virtual int StateSpecialB
        {
            get
            {
                return m_stateSpecialB;
            }
            set
            {
                m_stateSpecialB = value;
            }
        }
        #endregion
    #endregion

    #region *** Methods ***
        /// <summary>
        /// base.Initialize must come first because it sets m_w2Info, which every read below uses.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.FUTA = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.FUTA];
            this.SUTA = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUTA];
            this.SUTA2 = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUTA2];
            this.SDI = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SDI];
            this.StateTrainingTax = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateTrainingTax];
            this.StateSpecialA = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateSpecialA];
            this.StateSpecialB = m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateSpecialB];

        }


        public override void Save()
        {
            base.Save();
            // In the default unchecked context the ushort cast keeps only the low 16 bits, so a
            // value outside 0 to 65535 is stored altered: -1 becomes 65535 and 70000 becomes 4464.
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.FUTA] = (ushort)this.FUTA;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUTA] = (ushort)this.SUTA;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SUTA2] = (ushort)this.SUTA2;

            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.SDI] = (ushort)this.SDI;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateTrainingTax] = (ushort)this.StateTrainingTax;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateSpecialA] = (ushort)this.StateSpecialA;
            m_w2Info.W2Box[(int)DataTypes.W2BoxIndex.StateSpecialB] = (ushort)this.StateSpecialB;
        }

        /// <summary>
        /// The new instance runs Initialize again in its constructor, and the initializer then
        /// overwrites the seven fields with this instance's values. The generic tax list is
        /// assigned by reference, so both models share one list and a change made through
        /// UpdateGenericTaxByDisplayName on either one shows in both.
        /// </summary>
        public override object Clone()
        {
            CompanyPaidTaxesModel model = new CompanyPaidTaxesModel()
            {
                FUTA = m_futa,
                SUTA = m_suta,
                SUTA2 = m_suta2,
                SDI = m_sdi,
                StateTrainingTax = m_stateTrainingTax,
                StateSpecialA = m_stateSpecialA,
                StateSpecialB = m_stateSpecialB,
                m_genericTaxesToDisplay = m_genericTaxesToDisplay
            };
            return model;
        }
        #endregion
    }
}
