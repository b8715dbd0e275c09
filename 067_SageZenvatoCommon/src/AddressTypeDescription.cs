/*
 * Turns customer or vendor address type enum values into display text and numeric slots; both
 * methods test the runtime enum type and fall back to empty text or 0 for any other enum or for
 * null.
 */
using System;
using System.Text;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
	public class AddressTypeDescription
	{
		/// <summary>
		/// Looks up resource text by a key built from the enum type name and a member name, such as
		/// CustomerAddressType.UNDEFINED.
		/// </summary>
		public static string ComposeAddressTypeDescription(Enum addressTypeCode)
		{
			string addressTypeDescription = string.Empty;
			string addressTypeString = string.Empty;

			// Convert to customer address type
			if (addressTypeCode is CustomerAddressType)
			{
				CustomerAddressType customerAddressType = (CustomerAddressType)addressTypeCode;

				if (customerAddressType == CustomerAddressType.UNDEFINED)
				{
					addressTypeDescription = typeof(CustomerAddressType).Name + "." + CustomerAddressType.UNDEFINED.ToString("G");
					addressTypeString = ResourceManager.Instance.GetString(addressTypeDescription, false);
				}
				else
				{
					// Every value other than UNDEFINED shares the OTHER resource text followed by
					// its number, so a customer value of 3 becomes the OTHER text, a space, then
					// 3.
					addressTypeDescription = typeof(CustomerAddressType).Name + "." + CustomerAddressType.OTHER.ToString("G");
					addressTypeString = string.Format("{0} {1}", ResourceManager.Instance.GetString(addressTypeDescription, false), (ushort)customerAddressType);
				}
			}
				// Convert to vendor address type
			else if (addressTypeCode is VendorAddressType)
			{
				VendorAddressType vendorAddressType = (VendorAddressType)addressTypeCode;

				if (vendorAddressType == VendorAddressType.UNDEFINED)
				{
					addressTypeDescription = typeof(VendorAddressType).Name + "." + VendorAddressType.UNDEFINED.ToString("G");
					addressTypeString = ResourceManager.Instance.GetString(addressTypeDescription, false);
				}
				else
				{
					addressTypeDescription = typeof(VendorAddressType).Name + "." + VendorAddressType.OTHER.ToString("G");
					addressTypeString = string.Format("{0} {1}", ResourceManager.Instance.GetString(addressTypeDescription, false), (ushort)vendorAddressType);
				}
			}

			return addressTypeString;
		}

		/// <summary>
		/// The slot is the enum member's numeric value read as an int, with no lookup or range
		/// check.
		/// </summary>
		public static int ConvertAddressTypeCodeToSlot(Enum addressTypeCode)
		{
			int addressSlot = 0;

			// Convert to customer address type
			if (addressTypeCode is CustomerAddressType)
			{
				addressSlot = (int)(CustomerAddressType)addressTypeCode;
			}
				// Convert to vendor address type
			else if (addressTypeCode is VendorAddressType)
			{
				addressSlot = (int)(VendorAddressType)addressTypeCode;
			}

			return addressSlot;
		}
	} // class AddressTypeDescription
} // namespace Sage.Zenvato.Common
