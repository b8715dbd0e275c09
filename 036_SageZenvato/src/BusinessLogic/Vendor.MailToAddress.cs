// The vendor's mail-to address fields (its address in slot 0), which 090 sends with the feedback on a captured
// document's vendor.
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class Vendor
    {
        private Address MailToAddress
        {
            get
            {
                foreach (Address address in Addresses)
                {
                    if (address.SlotNumber == (uint)VendorAddressType.MailTo)
                    {
                        return address;
                    }
                }

                return null;
            }
        }

        public string Address1 => MailToAddress?.Address1 ?? string.Empty;

        public string Address2 => MailToAddress?.Address2 ?? string.Empty;

        public string City => MailToAddress?.City ?? string.Empty;

        public string State => MailToAddress?.State ?? string.Empty;

        public string Zip => MailToAddress?.Zip ?? string.Empty;

        public string Country => MailToAddress?.Country ?? string.Empty;
    }
}
