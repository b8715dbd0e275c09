/*
 * Holds a phone number that the shared control-support formatter reformats on every assignment,
 * and offers a per-key filter for typing phone numbers.
 */
using System;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    public class PhoneNumber
    {
        public PhoneNumber()
        {
        }

        public const short MAXLENGTH = 25;

        private string m_phoneNumber;

        public string PhoneNumberStr
        {
            get
            {
                return m_phoneNumber;
            }
            set
            {
                // The raw value is stored first so FormatPhone can read it and replace it, which
                // means the getter returns the formatted text, not what was assigned.
                m_phoneNumber = value;
                FormatPhone();
            }
        }

        //---------------------------------------------------------------------
        public static bool ValidChar(char inputChar)
        {
            // Control characters such as backspace pass, so editing keys are not blocked along
            // with letters.
            return ( '(' == inputChar || ')' == inputChar || '-' == inputChar || ' ' == inputChar || Char.IsDigit(inputChar) || Char.IsControl(inputChar) );
        }
        //----------------------------------------------------------------------
        private void FormatPhone()
        {
            m_phoneNumber = Sage50UIControlSupport.Instance.FormatPhoneNumber(m_phoneNumber);
        }
    }
}
