/*
 * Reads an account-query reply. It reuses the base response parsing but roots every relative XPath
 * at /Response_v1/AccountQueryResponse/, so the inherited ResultCode, Code and Message read their
 * Response fields from there. On approval it folds the listed services and the Active flag into
 * one AccountCapabilities flag value. It masks the merchant key whenever the document is
 * formatted.
 */
using System.Collections.Generic;
using System.Xml;

namespace Sage.Framework.EFT.Acquirer
{
	class TORDALORAccountCapabilitesResponseDocument : TORDALORResponseDocument
	{
		public TORDALORAccountCapabilitesResponseDocument(clSedApi.IModuleResponse mr) : base(mr)
		{
		}

		protected override string BaseXpath
		{
			get
			{
				return "/Response_v1/AccountQueryResponse/";
			}
		}

		/// <summary>
		/// Writes only the result, the raw code and the message; the card, AVS and amount entries
		/// that the base version adds are not produced for this reply.
		/// </summary>
		public override void MarshalToResponseValues(Dictionary<string, object> requestValues, Dictionary<string, object> responseValues)
		{
			responseValues["ResultCode"] = this.ResultCode;
			responseValues["RawResultCode"] = this.Code;
			responseValues["Message"] = this.Message;

			if (this.ResultCode == Sage.Framework.EFT.Interfaces.ResultCodes.Approved)
			{
				Sage.Framework.EFT.Interfaces.AccountCapabilities accountCapabilitiesValue = Sage.Framework.EFT.Interfaces.AccountCapabilities.None;

				// Each Services/string child adds one flag, and names other than the two handled
				// are skipped. Repeats do no harm because flags are OR'd: CREDITCARD and VAULT
				// give AcceptsCreditCard | SupportsVault, and no children leave None.
				XmlNodeList servicesNodes = Document.DocumentElement.SelectNodes(BaseXpath + "Services/string");
				foreach (XmlNode servicesNode in servicesNodes)
				{
					string nodeValue = servicesNode.InnerText;

					switch (nodeValue)
					{
						case "CREDITCARD":
							{
								accountCapabilitiesValue |= Sage.Framework.EFT.Interfaces.AccountCapabilities.AcceptsCreditCard;
								break;
							}
						case "VAULT":
							{
								accountCapabilitiesValue |= Sage.Framework.EFT.Interfaces.AccountCapabilities.SupportsVault;
								break;
							}
						default:
							break;
					};
				}

				// Lower-casing lets "True" and "TRUE" count; a missing Active element reads as
				// empty and leaves the flag off.
				if (SafeGetValue("Active", "").ToLower() == "true")
				{
					accountCapabilitiesValue |= Sage.Framework.EFT.Interfaces.AccountCapabilities.Active;
				}

				responseValues["AccountCapabilities"] = accountCapabilitiesValue;
			}
		}

		public override string ToFormattedXml()
		{
			// The base constructor logs the reply through this virtual method, so the key is
			// already masked during construction. The node in the loaded document itself is
			// rewritten, so any later read of MerchantKey returns the masked text.
			XmlNode merchantKeyElement = this.Document.DocumentElement.SelectSingleNode(this.BaseXpath + "Merchant/MerchantKey");
			if (merchantKeyElement != null)
			{
				merchantKeyElement.InnerText = TORDALORDocument.MaskRight(merchantKeyElement.InnerText, 4);
			}
			return base.ToFormattedXml();
		}
	}
}
