using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Post 2.0 domain object to manage the UI DataSources in the Employee Settings screen.
    /// </summary>
    public class EmployeeSettingsModel
    {
        /// <summary>
        /// The set of custom fields to display in the General settings tab.
        /// </summary>
        protected CustomFieldArray m_customFields;

        /// <summary>
        /// Name display order held for the settings screen; Save writes it back only when it
        /// differs from PRDefaults, and only then refreshes the employee list names.
        /// </summary>
        protected EmployeeNameOrder m_employeeNameDisplayOrder;

        /// <summary>
        /// BindingSource for the set of custom fields to display in the General settings tab.
        /// </summary>
        protected System.Windows.Forms.BindingSource m_customFldBindingSource;

        /// <summary>
        /// Construct a Model.
        /// </summary>
        public EmployeeSettingsModel()
        {
        }

        /// <summary>
        /// Gets the set of custom fields to display in the General settings tab.
        /// </summary>
        public CustomFieldArray CustomFields
        {
            get { return m_customFields; }
            protected set { m_customFields = value; }
        }

        /// <summary>
        /// Public setter so the screen can change the order directly; nothing is persisted until
        /// Save runs.
        /// </summary>
        public EmployeeNameOrder EmployeeNameDisplayOrder
        {
            get { return m_employeeNameDisplayOrder; }
            set { m_employeeNameDisplayOrder = value; }
        }

        /// <summary>
        /// Gets the binding source for the set of custom fields to display in the General settings tab.
        /// </summary>
        public System.Windows.Forms.BindingSource CustomFieldsBindingSource
        {
            get
            {
                // Built lazily and only after Load has set CustomFields; before that the getter
                // returns null, and later loads do not rebind this existing source.
                if (m_customFldBindingSource == null && CustomFields != null)
                {
                    m_customFldBindingSource = new BindingSource();
                    m_customFldBindingSource.DataSource = CustomFields;
                    // Controlling the value of AllowNew = false to prevent 
                    // 'Adding' an action with DataGridView.
                    m_customFldBindingSource.AllowNew = false;
                }

                return m_customFldBindingSource;
            }
        }

        /// <summary>
        /// Load the Employee Settings from PRDefaults.
        /// </summary>
        public void Load()
        {
            // Copies each PRDefaults custom field label and enabled flag into a separate array, so
            // edits on screen do not reach PRDefaults until Save.
            CustomFieldData[] customfldData = new CustomFieldData[Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields.Length];
            for (int i = 0; i < Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields.Length; i++)
            {
                customfldData[i] = new CustomFieldData(Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields[i].Label, Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields[i].Enabled);
            }
            // Replaces the whole array; a binding source already created still points at the
            // previous array.
            CustomFields = new CustomFieldArray(null, string.Empty, customfldData);
            EmployeeNameDisplayOrder = Sage.Zenvato.BusinessLogic.PRDefaults.Instance.EmployeeNameOrder;
        }

        /// <summary>
        /// Save Employee Settings to PRDefaults.
        /// </summary>
        public void Save()
        {
            try
            {
                // Validate throws before anything is written, so an invalid label leaves
                // PRDefaults unchanged.
                Validate();

                // Loops over the PRDefaults count, so CustomFields must hold at least that many
                // entries, as Load guarantees.
                int customFieldCount = Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields.Length;
                for (int fldIndx = 0; fldIndx < customFieldCount; fldIndx++)
                {
                    Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields[fldIndx].Enabled = CustomFields[fldIndx].Enabled;

                    // A disabled field keeps its previously saved label; only enabled fields take
                    // the edited label.
                    if (CustomFields[fldIndx].Enabled)
                        Sage.Zenvato.BusinessLogic.PRDefaults.Instance.CustomFields[fldIndx].Label = CustomFields[fldIndx].Label;
                }
                bool employeeDisplayOrderChanged = false;
                if (Sage.Zenvato.BusinessLogic.PRDefaults.Instance.EmployeeNameOrder != EmployeeNameDisplayOrder)
                {
                    Sage.Zenvato.BusinessLogic.PRDefaults.Instance.EmployeeNameOrder = EmployeeNameDisplayOrder;
                    employeeDisplayOrderChanged = true;
                }

                // The employee list update runs after the defaults are saved, so it sees the new
                // name order.
                Sage.Zenvato.BusinessLogic.PRDefaults.Instance.Save();
                if (employeeDisplayOrderChanged)
                    Sage.Zenvato.BusinessLogic.Collections.EmployeeList.UpdateEmployeeOrderName();
            }
            catch (ValidationException)
            {
                // ValidationException is rethrown unchanged for the caller to report the field and
                // index; other exceptions also propagate since none are caught.
                throw;
            }
        }

        /// <summary>
        /// Validate PayrollSetupMgmt custom fields.
        /// </summary>
        public void Validate()
        {
            // Filled by IsValid through ref with the last error type and the index of the
            // offending field.
            CustomFieldArray.ValidationError lastFldError = default(CustomFieldArray.ValidationError);
            int culpritIndex = 0;

            if (!CustomFields.IsValid(ref lastFldError, ref culpritIndex))
            {
                // An error type other than the two mapped ones is still thrown, carrying
                // ErrorCodes.Ok.
                ErrorCodes errorCode = ErrorCodes.Ok;
                if (lastFldError == CustomFieldArray.ValidationError.LabelEmpty)
                {
                    errorCode = ErrorCodes.EmptyCustomField;
                }
                else if (lastFldError == CustomFieldArray.ValidationError.DuplicateCustomLabels)
                {
                    errorCode = ErrorCodes.DuplicateCustomField;
                }
                throw new ValidationException("Label", culpritIndex, errorCode);
            }
        }

        /// <summary>
        /// Exception thrown when the employee settings fail validation.
        /// </summary>
        public class ValidationException : SystemException
        {
            /// <summary>
            /// gets/sets the field on this form that is involved in the validation issue
            /// </summary>
            public string fieldName;


            /// <summary>
            /// whichCustomField
            /// </summary>
            public int whichCustomField;

            /// <summary>
            /// gets/sets the type of validation error
            /// </summary>
            public ErrorCodes errorCode;

            /// <summary>
            /// Entity Validation exception constructor
            /// </summary>
            public ValidationException(string field, int fldIdx, ErrorCodes errCode)
            {
                this.fieldName = field;
                this.whichCustomField = fldIdx;
                this.errorCode = errCode;
            }
        }

        /// <summary>
        /// Represent the possibility error codes.
        /// </summary>
        public enum ErrorCodes
        {
            Ok = 0,
            EmptyCustomField = 1,
            DuplicateCustomField = 2
        }
    }
}
