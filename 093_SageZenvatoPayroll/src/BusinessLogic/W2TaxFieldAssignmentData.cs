namespace Sage.Zenvato.Payroll.BusinessLogic
{
    using System.Collections.Generic;
    using DataTypes;
    using Sage.Zenvato.BusinessLogic;

    /// <summary>
    /// Implements the model that defines the W2 Tax Fields Assignment information.
    /// </summary>
    public class W2TaxFieldAssignmentData : AssignTaxFieldsModel
    {
        #region Private Members

        private MiniPayrollField m_federalIncomeTaxWithheld;
        private MiniPayrollField m_socialSecurityTaxWithheld;
        private MiniPayrollField m_medicareTaxWithheld;
        private MiniPayrollField m_socialSecurityTips;
        private MiniPayrollField m_allocatedTips;
        private MiniPayrollField m_advanceEICPayrment;
        private MiniPayrollField m_dependentCareBenefits;
        private MiniPayrollField m_nonqualifiedPlans;
        private MiniPayrollField m_stateIncomeTax;
        private MiniPayrollField m_localIncomeTax;
        
        private List<W2Box14FieldModel> m_box14Fields;
        private List<W2Box12FieldModel> m_box12Fields;

        #endregion Private Members

        #region Private Constants

        /// <summary>
        /// Save and Initialize index these lists up to NumberBox12Fields and NumberBox14Fields, so
        /// this value must be at least as large as both.
        /// </summary>
        private const int NumberGridRows = 100; // must match the number of rows displayed in the W2 Box 12 and Box 14 grids.

        #endregion Private Constants

        #region Construction

        /// <summary>
        /// Both grids get exactly NumberGridRows empty rows before Initialize runs, so Initialize
        /// can index rows by box slot without growing the lists.
        /// </summary>
        public W2TaxFieldAssignmentData() : 
            base(PayrollFieldMappingScreenType.W2Screen)
        {
            m_box14Fields = new List<W2Box14FieldModel>();
            m_box12Fields = new List<W2Box12FieldModel>();

            // defautl the W2 box 12 and box 14 fields - number of rows need to match the number displayed in the grid.
            int index = 0;
            for(index = 0; index < NumberGridRows; index++)
            {
                m_box14Fields.Add(new W2Box14FieldModel());
                m_box12Fields.Add(new W2Box12FieldModel());
            }

            // Initialize fills the rows created above from the saved W2 data, so it has to come
            // after the loop.
            Initialize();
        }

        #endregion Construction

        #region Properties

        public int FederalIncomeTaxWithheldIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_federalIncomeTaxWithheld);
            }

            set
            {
                SetPayrollFieldIndex(ref m_federalIncomeTaxWithheld, value);
            }
        }

        public int SocialSecurityTaxWithheldIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_socialSecurityTaxWithheld);
            }

            set
            {
                SetPayrollFieldIndex(ref m_socialSecurityTaxWithheld, value);
            }
        }

        public int MedicareTaxWithheldIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_medicareTaxWithheld);
            }

            set
            {
                SetPayrollFieldIndex(ref m_medicareTaxWithheld, value);
            }
        }

        public int SocialSecurityTipsIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_socialSecurityTips);
            }

            set
            {
                SetPayrollFieldIndex(ref m_socialSecurityTips, value);
            }
        }

        public int AllocatedTipsIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_allocatedTips);
            }

            set
            {
                SetPayrollFieldIndex(ref m_allocatedTips, value);
            }
        }

        public int AdvanceEICPaymentsIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_advanceEICPayrment);
            }

            set
            {
                SetPayrollFieldIndex(ref m_advanceEICPayrment, value);
            }
        }

        public int DependentCareBenefitsIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_dependentCareBenefits);
            }

            set
            {
                SetPayrollFieldIndex(ref m_dependentCareBenefits, value);
            }
        }

        public int NonqualifiedPlansIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_nonqualifiedPlans);
            }

            set
            {
                SetPayrollFieldIndex(ref m_nonqualifiedPlans, value);
            }
        }

        public int StateIncomeTaxIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_stateIncomeTax);
            }

            set
            {
                SetPayrollFieldIndex(ref m_stateIncomeTax, value);
            }
        }

        public int LocalIncomeTaxIndex
        {
            get
            {
                return GetPayrollFieldIndex(ref m_localIncomeTax);
            }

            set
            {
                SetPayrollFieldIndex(ref m_localIncomeTax, value);
            }
        }

        public List<W2Box14FieldModel> Box14Fields
        {
            get
            {
                return m_box14Fields;
            }
        }

        public List<W2Box12FieldModel> Box12Fields
        {
            get
            {
                return m_box12Fields;
            }
        }

        private static int FirstBox12Index
        {
            get
            {
                return Sage.Zenvato.BusinessLogic.W2Defaults.FirstW2Box12Index;
            }
        }

        private static int FirstBox14Index
        {
            get
            {
                return Sage.Zenvato.BusinessLogic.W2Defaults.FirstW2Box14Index;
            }
        }

        private static int NumberBox12Fields
        {
            get
            {
                return Sage.Zenvato.BusinessLogic.W2Defaults.NumberOfW2Box12Fields;
            }
        }

        private static int NumberBox14Fields
        {
            get
            {
                return Sage.Zenvato.BusinessLogic.W2Defaults.NumberOfW2Box14Fields;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Validates the W2 Box 12 fields to make sure soultions can be constructed.
        /// </summary>
        /// <param name="problemList">Returns any problems in this list.</param>
        /// <remarks>
        /// If a payroll tax is not assigned a new tax will be created for the solution being generate.
        /// Each payroll tax assigned to a W2 Box12 or box14 field must specify a new tax name.
        /// Each tax name may be assigned to many payroll fields which is specified by field index.
        /// Tax names, however, can only be assigned to one group of fields (index values).
        /// For example, 401(k) L32201* could represent payroll fields 30, 31, and 33 and 
        /// be assigned as a W2 Box12 field, but nor both Box12 and Box14.
        /// </remarks>
        public bool IsValid(ref List<W2FieldProblem> problemList)
        {
            // Validation stops at the first problem, so problemList receives at most one entry per
            // call.
            bool result = true;
            int index = 0;

            Dictionary<int, string> payrollFieldsDictionary = new Dictionary<int, string>();

            // verify that all W2 Box 12 fields that are assigned correspond to a new tax name
            // and that are assigned fields are specified to create a new tax name - i.e., the field is not reused.
            for(index = 0; result && index < Box12Fields.Count; index++)
            {
                W2FieldProblem problem = null;
                problem = Box12Fields[index].Validate();
                if(problem != null)
                {
                    problem.RowNumber = index;
                    problemList.Add(problem);
                    result = false;
                }

                if(result)
                {
                    // Only Box 12 rows are checked here; Box 14 rows are not validated by this
                    // method.
                    if(payrollFieldsDictionary.ContainsKey(Box12Fields[index].FieldIndex))
                    {
                        // the field is reused - it must have the same code and not create a new tax
                        if(payrollFieldsDictionary[Box12Fields[index].FieldIndex] != Box12Fields[index].Code)
                        {
                            problem = new W2FieldProblem(W2FieldProblemType.DuplicateBox12FieldsSet, index, Box12Fields[index].FieldIndex,
                                Box12Fields[index].FieldDescription);
                            problemList.Add(problem);
                            result = false;
                        }
                    }
                    else
                    {
                        if (Box12Fields[index].FieldIndex != MiniPayrollField.None.Index)
                        {
                            payrollFieldsDictionary.Add(Box12Fields[index].FieldIndex, Box12Fields[index].Code);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Move assigned W2 Box 14 box fields to the top row (or to the list beginning) of the grid breaking up any holes created when
        /// moving around fields.
        /// </summary>
        public void ConsolodateBox14Fields()
        {
            // Rows with the None index and repeats of an already used field index are dropped,
            // keeping the first occurrence; for example rows 0:None, 1:30, 2:30, 3:31 become 30,
            // 31 followed by empty rows.
            List<W2Box14FieldModel> box14Fields = new List<W2Box14FieldModel>();

            // assume 1) the list has at least NumberGridRows and 2) the fields have been validated to have
            // no wholes and no duplicates for this method - i.e., they can be assigned to a Solution.
            int fieldIndex = 0;
            int resultIndex = 0;
            List<int> usedFiedlIndeces = new List<int>();

            for(fieldIndex = 0; fieldIndex < Box14Fields.Count; fieldIndex++)
            {
                if(Box14Fields[fieldIndex].FieldIndex != MiniPayrollField.None.Index && !usedFiedlIndeces.Contains(Box14Fields[fieldIndex].FieldIndex))
                {
                    usedFiedlIndeces.Add(Box14Fields[fieldIndex].FieldIndex);
                    box14Fields.Add(Box14Fields[fieldIndex]);
                    resultIndex++;
                }
            }

            // set any other box fields to none to prevent any residual models from reassigning Box14 fields
            for (; resultIndex < NumberGridRows; resultIndex++)
            {
                box14Fields.Add(new W2Box14FieldModel());
            }

            m_box14Fields = box14Fields;
        }

        /// <summary>
        /// Move assigned W2 Box 12 box fields to the top row (or to the list beginning) of the grid breaking up any holes created when
        /// moving around fields.
        /// </summary>
        public void ConsolodateBox12Fields()
        {
            List<W2Box12FieldModel> box12Fields = new List<W2Box12FieldModel>();

            // assume 1) the list has at least NumberGridRows and 2) the fields have been validated to have
            // no wholes and no duplicates for this method - i.e., they can be assigned to a Solution.
            int fieldIndex = 0;
            int resultIndex = 0;
            List<int> usedFiedlIndeces = new List<int>();

            for(fieldIndex = 0; fieldIndex < Box12Fields.Count; fieldIndex++)
            {
                // A Box 12 row also needs a non-empty code to be kept; a row with a field but no
                // code is dropped here.
                if(Box12Fields[fieldIndex].FieldIndex != MiniPayrollField.None.Index && !string.IsNullOrEmpty(Box12Fields[fieldIndex].Code) &&
                    !usedFiedlIndeces.Contains(Box12Fields[fieldIndex].FieldIndex))
                {
                    usedFiedlIndeces.Add(Box12Fields[fieldIndex].FieldIndex);
                    box12Fields.Add(Box12Fields[fieldIndex]);
                    resultIndex++;
                }
            }

            // set any other box fields to none to prevent any residual models from reassigning Box12 fields
            for (; resultIndex < NumberGridRows; resultIndex++)
            {
                box12Fields.Add(new W2Box12FieldModel());
            }

            m_box12Fields = box12Fields;
        }

        #endregion Public Methods

        #region Overrides

        /// <summary>
        /// Saves the data model in the database.
        /// </summary>
        public override void Save()
        {
            // The grids are compacted before they are written, so saved Box 12 and Box 14 slots
            // are filled from the first slot with no gaps.
            base.Save();

            // consolodate any W2 Box 12 and Box 14 that have been assigned
            ConsolodateBox12Fields();
            ConsolodateBox14Fields();

            // assign the AP W2 Box Fields
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.FederalIncomeTaxWithheld] = (ushort) this.FederalIncomeTaxWithheldIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.SocialSecurityTaxWithheld] = (ushort) this.SocialSecurityTaxWithheldIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.MedicareTaxWithheld] = (ushort) this.MedicareTaxWithheldIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.SocialSecurityTips] = (ushort) this.SocialSecurityTipsIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.AllocatedTips] = (ushort) this.AllocatedTipsIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.AdvanceEICPayment] = (ushort) this.AdvanceEICPaymentsIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.DependentCareBenefits] = (ushort) this.DependentCareBenefitsIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.NonqualifiedPlans] = (ushort) this.NonqualifiedPlansIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.StateIncomeTax] = (ushort) this.StateIncomeTaxIndex;
            m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.LocalIncomeTax] = (ushort) this.LocalIncomeTaxIndex;

            // assign the W2 Box 12 fields
            int index = 0;
            for(index = 0; index < NumberBox12Fields; index++)
            {
                if(Box12Fields[index].FieldIndex != MiniPayrollField.None.Index)
                {
                    m_w2Info.W2Box[index + FirstBox12Index] = (ushort) Box12Fields[index].FieldIndex;
                    // Empty Box 12 slots are cleared with both the None index and an empty code,
                    // so no earlier code remains attached to an unused slot.
                    m_w2Info.SetBox12Code(index, Box12Fields[index].Code);
                } 
                else
                {
                    m_w2Info.W2Box[index + FirstBox12Index] = (ushort)MiniPayrollField.None.Index;
                    m_w2Info.SetBox12Code(index, string.Empty, false);
                }
            }

            // assign the W2 Box 14 fields
            for(index = 0; index < NumberBox14Fields; index++)
            {
                if(Box14Fields[index].FieldIndex != MiniPayrollField.None.Index)
                {
                    m_w2Info.W2Box[index + FirstBox14Index] = (ushort) Box14Fields[index].FieldIndex;
                } 
                else
                {
                    m_w2Info.W2Box[index + FirstBox14Index] = (ushort)MiniPayrollField.None.Index;
                }
            }
        }

        /// <summary>
        /// Initialize the data model with saved settings.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // assign the AP W2 Box Fields
            this.FederalIncomeTaxWithheldIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.FederalIncomeTaxWithheld];
            this.SocialSecurityTaxWithheldIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.SocialSecurityTaxWithheld];
            this.MedicareTaxWithheldIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.MedicareTaxWithheld];
            this.SocialSecurityTipsIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.SocialSecurityTips];
            this.AllocatedTipsIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.AllocatedTips];
            this.AdvanceEICPaymentsIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.AdvanceEICPayment];
            this.DependentCareBenefitsIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.DependentCareBenefits];
            this.NonqualifiedPlansIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.NonqualifiedPlans];
            this.StateIncomeTaxIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.StateIncomeTax];
            this.LocalIncomeTaxIndex = m_w2Info.W2Box[(int)AccountPayable.AccountPayableW2BoxIndex.LocalIncomeTax];

            // assign the W2 Box 12 fields
            int index = 0;
            // Saved slots are copied to the same row numbers, so the grid shows them from the
            // first row because Save compacts them.
            for(index = 0; index < NumberBox12Fields; index++)
            {
                // note that we assume that the assignment will always begin with the first row.
                if(m_w2Info.W2Box[index + FirstBox12Index] != (ushort)MiniPayrollField.None.Index)
                {
                    Box12Fields[index].FieldIndex = m_w2Info.W2Box[index + FirstBox12Index];

                    if (!string.IsNullOrEmpty(m_w2Info.Box12Code[index]))
                    {
                        // Only the first character of the saved code is decoded into the displayed
                        // code.
                        Box12Fields[index].Code = Sage.Zenvato.BusinessLogic.W2Defaults.DecodeCode(m_w2Info.Box12Code[index][0]);
                    }
                    else
                    {
                        Box12Fields[index].Code = string.Empty;
                    }
                }
            }

            // assign the W2 Box 14 fields
            for(index = 0; index < NumberBox14Fields; index++)
            {
                if(m_w2Info.W2Box[index + FirstBox14Index] != (ushort)MiniPayrollField.None.Index)
                {
                    Box14Fields[index].FieldIndex = m_w2Info.W2Box[index + FirstBox14Index];
                }
            }
        }

        public override object Clone()
        {
            // Only the ten single-box indexes are copied; the clone's Box 12 and Box 14 rows come
            // from its own constructor and Initialize.
            return new W2TaxFieldAssignmentData 
            {
                FederalIncomeTaxWithheldIndex = this.FederalIncomeTaxWithheldIndex,
                SocialSecurityTaxWithheldIndex = this.SocialSecurityTaxWithheldIndex,
                MedicareTaxWithheldIndex = this.MedicareTaxWithheldIndex,
                SocialSecurityTipsIndex = this.SocialSecurityTipsIndex,
                AllocatedTipsIndex = this.AllocatedTipsIndex,
                AdvanceEICPaymentsIndex = this.AdvanceEICPaymentsIndex,
                DependentCareBenefitsIndex = this.DependentCareBenefitsIndex,
                NonqualifiedPlansIndex = this.NonqualifiedPlansIndex,
                StateIncomeTaxIndex = this.StateIncomeTaxIndex,
                LocalIncomeTaxIndex = this.LocalIncomeTaxIndex
            };
        }

        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Creates a new mini payroll field if needed and assigns a default value to indicate no
        /// payroll field is specified.
        /// </summary>
        /// <param name="payrollField">Returns the mini payroll field.</param>
        private void CreateMiniPayrollFieldIfNeeded(ref MiniPayrollField payrollField)
        {
            // The object cast forces a reference comparison, bypassing any overloaded equality
            // operator on MiniPayrollField.
            if((object)payrollField == null)
            {
                payrollField = new MiniPayrollField(MiniPayrollField.None.Index);
            }
        }

        /// <summary>
        /// Gets the mini payroll field from the payrollField argument and returns the
        /// payroll field index for it.
        /// </summary>
        private int GetPayrollFieldIndex(ref MiniPayrollField payrollField)
        {
            // Reading an unset box returns the None index instead of throwing.
            CreateMiniPayrollFieldIfNeeded(ref payrollField);
            return payrollField.Index;
        }

        /// <summary>
        /// Sets the mini payroll field to a value.
        /// </summary>
        private void SetPayrollFieldIndex(ref MiniPayrollField payrollField, int value)
        {
            // A new instance is made on every set, so field objects are never shared between
            // boxes.
            payrollField = new MiniPayrollField(value);
        }

        #endregion Private Methods
    }
}
