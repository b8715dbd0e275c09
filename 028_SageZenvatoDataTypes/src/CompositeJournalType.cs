/*
 * Value-equal key combining a JournalType with a JournalTypesEx, so two instances built from the
 * same pair compare equal and can serve as dictionary or set keys.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class CompositeJournalType
    {
        public CompositeJournalType(JournalType type, JournalTypesEx exType)
        {
            m_type = type;
            m_exType = exType;
        }

        public override bool Equals(object obj)
        {
            bool areEqual  = false;
            CompositeJournalType typeCombo = obj as CompositeJournalType;
            if (typeCombo != null)
            {
                areEqual = (Type == typeCombo.Type && ExType == typeCombo.ExType);
            }

            return areEqual;
        }

        public override int GetHashCode()
        {
            // C# binds + tighter than <<, so the shift count is 16 plus the ex-type value, e.g.
            // type 2 and ex-type 3 give 2 << 19; equal pairs still hash alike.
            return (int)m_type << 16 + (int)m_exType;
        }

        public JournalType Type
        {
            get { return m_type; }
        }
        public JournalTypesEx ExType
        {
            get { return m_exType; }
        }

        private JournalType m_type;
        private JournalTypesEx m_exType;
    }
}
