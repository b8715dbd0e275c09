/*
 * Base for classifiers that claim a PayrollField by matching its name against a table of
 * ClassificationMatch entries supplied by the subclass. Classify copies the first matching entry's
 * category and benefit type onto the field, marks it External and gives it the next number from a
 * counter shared by every classifier. CrossLinkCompanyField then copies that classification to the
 * company field named after the employee field plus _ER, and links the two fields to each other.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// One of the classifiers must take ownership of a PayrollField.  It
    /// uses a lookup table defined by the concrete classifier.
    /// </summary>
    public abstract class PayrollFieldClassifier
    {
        // This is to simplify the lookup code.
        protected class ClassificationMatch
        {
            string m_fieldName;
            PayrollFieldCategory m_category;
            PayrollBenefitType m_subcategory;
            
            public ClassificationMatch(string fieldName, PayrollFieldCategory category, PayrollBenefitType subcategory)
            {
                m_fieldName = fieldName;
                m_category = category;
                m_subcategory = subcategory;
            }
            
            public string FieldName
            {
                get
                {
                    return m_fieldName;
                }
            }
            
            public PayrollFieldCategory Category
            {
                get
                {
                    return m_category;
                }
            }
            
            public PayrollBenefitType Subcategory
            {
                get
                {
                    return m_subcategory;
                }
            }
        }
        
        public abstract bool ClassifyEmployeeField(PayrollField employeeFieldToBeClassified);
        public abstract bool ClassifyCompanyField(PayrollField companyFieldToBeClassified);
        
        /// <summary>
        /// Static, so sequence numbers keep increasing across every classifier instance and
        /// subclass; it starts at 0 and nothing here resets it.
        /// </summary>
        private static int m_nextSequence = 0;
        
        public PayrollFieldClassifier()
            : base()
        {
        }
        
        protected static int NextSequence()
        {
            // Post-increment: the first call returns 0, the next returns 1, and so on.
            return m_nextSequence++;
        }
        
        protected bool Classify(List<ClassificationMatch> matchList, PayrollField field)
        {
            // The first entry whose name matches wins; an empty list returns false and leaves the
            // field unchanged.
            foreach (ClassificationMatch classificationMatch in matchList)
            {
                // Case-insensitive compare, so a field named MEDICAL matches an entry Medical.
                if (String.Compare(classificationMatch.FieldName, field.PayrollFieldName, true) == 0)
                {
                    field.PayrollFieldCategory = classificationMatch.Category;
                    field.BenefitType = classificationMatch.Subcategory;
                    field.Status = PRStatusTracking.External;
                    field.Sequence = NextSequence();
                    return true;
                }
            }
            return false;
        }
        
        protected bool CrossLinkCompanyField(PayrollField employeeField)
        {
            // Example: employee field Dental looks up the company field Dental_ER.
            int companyIndex = PayrollField.FindCompanyPayrollFieldIndex(employeeField.PayrollFieldName + "_ER");
            // Only an index above zero counts as found; otherwise nothing is changed and false is
            // returned.
            if (companyIndex > 0)
            {
                PayrollField companyField = new PayrollField(companyIndex);
                
                // For accounting purposes, all cross-linked company fields must have the same classification as their
                // employee field
                companyField.PayrollFieldCategory = employeeField.PayrollFieldCategory;
                companyField.BenefitType = employeeField.BenefitType;
                companyField.Sequence = employeeField.Sequence;
                companyField.Status = employeeField.Status;
                
                // The link runs both ways: each field's RelatedField holds the other field's
                // index.
                companyField.RelatedField = employeeField.Index;
                employeeField.RelatedField = companyIndex;
                
                return true;
            }
            
            return false;
        }
    }
}
