/*
 * Builds a request that asks for an account's capabilities. It swaps the base Payments and UI
 * sections for an AccountQuery that holds only the merchant credentials, and it sends the reply to
 * the capabilities response type. Execute, ToXml and ToFormattedXml are inherited unchanged.
 */
using System.Collections.Generic;
using System.Xml;
using clSedApi;


namespace Sage.Framework.EFT.Acquirer
{
	class TORDALORAccountCapabilitiesRequestDocument : TORDALORRequestDocument
	{
		public TORDALORAccountCapabilitiesRequestDocument(Dictionary<string, object> acquirerValues, Dictionary<string, object> systemValues, Dictionary<string, object> appDataValues) : base(acquirerValues, systemValues, appDataValues)
		{
		}
		/// <summary>
		/// Set by AddQuery and read by AddMerchant as the parent of Merchant, so AddQuery must run
		/// first.
		/// </summary>
		protected XmlElement Query
		{
			get;
			set;
		}
		/// <summary>
		/// Unlike the base build, this adds no Payments or UI section; the Application block is
		/// still added.
		/// </summary>
		protected override XmlDocument BuildDocument()
		{
			this.Document = new XmlDocument();
			this.Document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?><Request_v1 xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"/>");
			this.AddComment();
			this.AddApplication();
			this.AddQuery();
			return this.Document;
		}

		protected override void AddComment()
		{
			base.AppendNewComment(this.RootElement, "Get the capabilites of an account");
		}
		protected virtual void AddQuery()
		{
			this.Query = base.AppendNewElement(this.RootElement, "AccountQuery", null);
			this.AddMerchant();
		}

		/// <summary>
		/// Same content and masking as the base version, but parented under Query instead of
		/// PaymentTypeElement.
		/// </summary>
		protected override void AddMerchant()
		{
			this.MerchantElement = base.AppendNewElement(this.Query, "Merchant", null);
			base.AppendNewElement(this.MerchantElement, "MerchantID", TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantId"));
			if (this.SafeXmlContent)
			{
				base.AppendNewElement(this.MerchantElement, "MerchantKey", TORDALORDocument.MaskRight(TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantKey"), 4));
				return;
			}
			base.AppendNewElement(this.MerchantElement, "MerchantKey", TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantKey"));
		}


		/// <summary>
		/// Makes the inherited Execute return the capabilities response, whose BaseXpath matches
		/// the AccountQueryResponse reply.
		/// </summary>
		protected override TORDALORResponseDocument CreateResponse(IModuleResponse mr)
		{
			return new TORDALORAccountCapabilitesResponseDocument(mr);
		}
	}
}
