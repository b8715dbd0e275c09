/*
 * Assembles the XML request for the TORDALOR module and sends it. BuildDocument creates a fresh
 * Request_v1 document and calls overridable Add* steps in a fixed order. Each step appends under
 * elements that earlier steps stored in properties, so an override must keep those parents in
 * place. ToXml builds with the real credentials and ToFormattedXml rebuilds with masked ones for
 * logging; Execute uses both and then wraps the module's reply through CreateResponse. Values come
 * from three dictionaries that the caller supplies once at construction.
 */
using clSedApi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Sage.Framework.EFT.Acquirer
{
	public class TORDALORRequestDocument : TORDALORDocument
	{
		/// <summary>
		/// Chooses which VaultStorage block AddVaultStorage writes; the constructor sets Retrieve
		/// as the default.
		/// </summary>
		public enum VaultActions
		{
			Retrieve,
			Create,
			Update
		}
		protected Dictionary<string, object> AcquirerValues;
		/// <summary>
		/// AddTransactionBase reads ReceiptReference and AuthorizationAmount from here with the
		/// indexer, so both keys must be present.
		/// </summary>
		protected Dictionary<string, object> SystemValues;
		protected Dictionary<string, object> AppDataValues;
		/// <summary>
		/// Private, so it runs only when the public constructor chains to it; it sets the defaults
		/// Silent = false and VaultAction = Retrieve.
		/// </summary>
		private TORDALORRequestDocument()
		{
			this.Silent = false;
			this.VaultAction = TORDALORRequestDocument.VaultActions.Retrieve;
		}

		public TORDALORRequestDocument(Dictionary<string, object> acquirerValues, Dictionary<string, object> systemValues, Dictionary<string, object> appDataValues) : this()
		{
			this.AcquirerValues = acquirerValues;
			this.SystemValues = systemValues;
			this.AppDataValues = appDataValues;
		}

		/// <summary>
		/// Read by the Add* steps, which run only after BuildDocument has loaded a new document.
		/// </summary>
		protected XmlElement RootElement
		{
			get
			{
				return this.Document.DocumentElement;
			}
		}
		/// <summary>
		/// These element properties are filled as BuildDocument runs and point into the latest
		/// built document; each rebuild replaces them.
		/// </summary>
		protected XmlElement ApplicationElement { get; set; }
		protected XmlElement OperationElement { get; set; }

		protected XmlElement PaymentTypeElement { get; set; }

		protected XmlElement MerchantElement { get; set; }

		protected XmlElement TransactionBaseElement { get; set; }

		protected XmlElement CustomerElement { get; set; }

		protected XmlElement ShippingRecipientElement { get; set; }
		/// <summary>
		/// When null or empty, AddTransactionBase still writes a TransactionType element, but with
		/// no text.
		/// </summary>
		protected string TransactionType
		{
			get;
			set;
		}
		/// <summary>
		/// Execute overwrites this with a fresh module ID before building, so a value set earlier
		/// is discarded on that path.
		/// </summary>
		public string TransactionId
		{
			get;
			set;
		}
		/// <summary>
		/// ToXml sets this to false and ToFormattedXml sets it to true just before each build.
		/// AddApplication and AddMerchant read it to choose between raw and masked credentials.
		/// </summary>
		protected bool SafeXmlContent
		{
			get;
			set;
		}
		public bool Silent
		{
			get;
			set;
		}

		public TORDALORRequestDocument.VaultActions VaultAction
		{
			get;
			set;
		}
		/// <summary>
		/// Each call rebuilds from scratch, so the result reflects the dictionaries and properties
		/// as they are at the time of the call.
		/// </summary>
		public string ToXml()
		{
			this.SafeXmlContent = false;
			this.BuildDocument();
			return this.Document.InnerXml;
		}
		/// <summary>
		/// Builds with SafeXmlContent true, so the credentials pass through MaskRight, and indents
		/// by 4 spaces. WriteContentTo writes every child of the document, the XML declaration
		/// included.
		/// </summary>
		public string ToFormattedXml()
		{
			this.SafeXmlContent = true;
			this.BuildDocument();
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
			xmlTextWriter.Indentation = 4;
			this.Document.WriteContentTo(xmlTextWriter);
			xmlTextWriter.Flush();
			stringWriter.Flush();
			return stringWriter.ToString();
		}

		/// <summary>
		/// The template declares the xsi and xsd namespaces on the root. The Add* calls then append
		/// the comment, Application, Payments and UI in that order.
		/// </summary>
		protected virtual XmlDocument BuildDocument()
		{
			this.Document = new XmlDocument();
			this.Document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?><Request_v1 xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"/>");
			this.AddComment();
			this.AddApplication();
			this.AddPayments();
			this.AddUIControls();
			return this.Document;
		}

		protected virtual void AddComment()
		{
			this.AppendNewComment(this.RootElement, "Base request document");
		}

		/// <summary>
		/// Reads both encrypted settings and decrypts them again on every build. The application ID
		/// fills both ApplicationID and ClientID. Masked output passes each value through MaskRight
		/// with 8; raw output uses the plain values.
		/// </summary>
		protected virtual void AddApplication()
		{
			this.ApplicationElement = this.AppendNewElement(this.RootElement, "Application", null);
			ComponentConfiguration componentConfiguration = new ComponentConfiguration();
			string encryptedApplicationId = componentConfiguration.GetValue("TORDALOR.ApplicationID");
			string encryptedClientKey = componentConfiguration.GetValue("TORDALOR.ClientKey");
			string applicationId = MerchantCryptography.DecryptMerchantKey(MasterKey.ApplicationIdEncoder, encryptedApplicationId);
			string clientKey = MerchantCryptography.DecryptMerchantKey(MasterKey.ApplicationIdEncoder, encryptedClientKey);
			if (this.SafeXmlContent)
			{
				this.AppendNewElement(this.ApplicationElement, "ApplicationID", TORDALORDocument.MaskRight(applicationId, 8));
				this.AppendNewElement(this.ApplicationElement, "ClientID", TORDALORDocument.MaskRight(applicationId, 8));
				this.AppendNewElement(this.ApplicationElement, "ClientKey", TORDALORDocument.MaskRight(clientKey, 8));
			}
			else
			{
				this.AppendNewElement(this.ApplicationElement, "ApplicationID", applicationId);
				this.AppendNewElement(this.ApplicationElement, "ClientID", applicationId);
				this.AppendNewElement(this.ApplicationElement, "ClientKey", clientKey);
			}
			this.AppendNewElement(this.ApplicationElement, "LanguageID", "EN");
		}

		/// <summary>
		/// The call order fixes the child order under PaymentType: Merchant, TransactionBase,
		/// Customer, then VaultStorage. AddShippingRecipient adds nothing in this class.
		/// </summary>
		protected virtual void AddPayments()
		{
			this.OperationElement = this.AppendNewElement(this.RootElement, "Payments", null);
			this.PaymentTypeElement = this.AppendNewElement(this.OperationElement, "PaymentType", null);
			this.AddMerchant();
			this.AddTransactionBase();
			this.AddCustomer();
			this.AddShippingRecipient();
			this.AddVaultStorage();
		}

		/// <summary>
		/// MerchantId and MerchantKey are read through SafeGetValue, so a missing entry gives an
		/// empty element and no error. In masked mode the key passes through MaskRight with 4.
		/// </summary>
		protected virtual void AddMerchant()
		{
			this.MerchantElement = this.AppendNewElement(this.PaymentTypeElement, "Merchant", null);
			this.AppendNewElement(this.MerchantElement, "MerchantID", TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantId"));
			if (this.SafeXmlContent)
			{
				this.AppendNewElement(this.MerchantElement, "MerchantKey", TORDALORDocument.MaskRight(TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantKey"), 4));
				return;
			}
			this.AppendNewElement(this.MerchantElement, "MerchantKey", TORDALORRequestDocument.SafeGetValue(this.AcquirerValues, "MerchantKey"));
		}

		/// <summary>
		/// TransactionId must be set before the build, as Execute does. ReceiptReference and
		/// AuthorizationAmount are read with the dictionary indexer, so a missing key throws
		/// KeyNotFoundException; Execute catches it and returns null.
		/// </summary>
		protected virtual void AddTransactionBase()
		{
			this.TransactionBaseElement = this.AppendNewElement(this.PaymentTypeElement, "TransactionBase", null);
			this.AppendNewElement(this.TransactionBaseElement, "TransactionID", this.TransactionId);
			this.AppendNewElement(this.TransactionBaseElement, "TransactionType", this.TransactionType);
			this.AppendNewElement(this.TransactionBaseElement, "Reference1", this.SystemValues["ReceiptReference"].ToString());
			// The invariant culture keeps a dot as the decimal separator, so 12.5m becomes "12.5"
			// on any locale.
			this.AppendNewElement(this.TransactionBaseElement, "Amount", Convert.ToString(this.SystemValues["AuthorizationAmount"], System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Company is always written empty. The name parts come from StandardNameParser splitting
		/// CardHolderName. Like the address lines, they are written only when non-empty, so an
		/// absent value leaves no element at all.
		/// </summary>
		protected virtual void AddCustomer()
		{
			XmlElement customerElement = this.AppendNewElement(this.PaymentTypeElement, "Customer", null);
			XmlElement nameElement = this.AppendNewElement(customerElement, "Name", null);
			XmlElement addressElement = this.AppendNewElement(customerElement, "Address", null);
			this.AppendNewElement(customerElement, "Company", null);
			StandardNameParser standardNameParser = new StandardNameParser();
			standardNameParser.Parse(TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderName"));
			this.ConditionallyAppendNewElement(nameElement, "FirstName", standardNameParser.FirstName);
			this.ConditionallyAppendNewElement(nameElement, "MI", standardNameParser.MiddleInitial);
			this.ConditionallyAppendNewElement(nameElement, "LastName", standardNameParser.LastName);
			this.ConditionallyAppendNewElement(addressElement, "AddressLine1", TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderAddress"));
			this.ConditionallyAppendNewElement(addressElement, "City", TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderCity"));
			this.ConditionallyAppendNewElement(addressElement, "State", TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderState"));
			this.ConditionallyAppendNewElement(addressElement, "ZipCode", TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderZip"));
			this.ConditionallyAppendNewElement(addressElement, "Country", TORDALORRequestDocument.SafeGetValue(this.SystemValues, "CardHolderCountry"));
		}

		/// <summary>
		/// Empty hook; a subclass can override it to append shipping data under PaymentTypeElement.
		/// </summary>
		protected virtual void AddShippingRecipient()
		{
		}

		/// <summary>
		/// Retrieve and Update need a non-empty PriorTransactionAccountDataReference and add
		/// nothing without one. Create always adds a VaultStorage element with no GUID. For
		/// example, Retrieve with reference "g1" writes VaultStorage holding GUID g1 and Service
		/// RETRIEVE.
		/// </summary>
		protected virtual void AddVaultStorage()
		{
			XmlElement xmlElement = null;
			string accountDataReference = TORDALORRequestDocument.SafeGetValue(this.SystemValues, "PriorTransactionAccountDataReference");
			switch (this.VaultAction)
			{
			case TORDALORRequestDocument.VaultActions.Retrieve:
				if (!string.IsNullOrEmpty(accountDataReference))
				{
					xmlElement = this.AppendNewElement(this.PaymentTypeElement, "VaultStorage", null);
					this.AppendNewElement(xmlElement, "GUID", accountDataReference);
					this.AppendNewElement(xmlElement, "Service", "RETRIEVE");
				}
				break;
			case TORDALORRequestDocument.VaultActions.Create:
				xmlElement = this.AppendNewElement(this.PaymentTypeElement, "VaultStorage", null);
				this.AppendNewElement(xmlElement, "Service", "CREATE");
				break;
			case TORDALORRequestDocument.VaultActions.Update:
				if (!string.IsNullOrEmpty(accountDataReference))
				{
					xmlElement = this.AppendNewElement(this.PaymentTypeElement, "VaultStorage", null);
					this.AppendNewElement(xmlElement, "GUID", accountDataReference);
					this.AppendNewElement(xmlElement, "Service", "UPDATE");
				}
				break;
			}
		}

		/// <summary>
		/// Writes a fixed UI block that no input changes. Reference1 is visible but not editable;
		/// Amount, TaxAmount, ShippingAmount, EmailAddress, Telephone and Fax are hidden and not
		/// editable.
		/// </summary>
		protected virtual void AddUIControls()
		{
			XmlElement uiElement = this.AppendNewElement(this.RootElement, "UI", null);
			XmlElement singlePaymentElement = this.AppendNewElement(uiElement, "SinglePayment", null);
			XmlElement transactionBaseElement = this.AppendNewElement(singlePaymentElement, "TransactionBase", null);
			XmlElement customerElement = this.AppendNewElement(singlePaymentElement, "Customer", null);
			XmlElement fieldElement = this.AppendNewElement(transactionBaseElement, "Reference1", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "true");
			fieldElement = this.AppendNewElement(transactionBaseElement, "Amount", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			fieldElement = this.AppendNewElement(transactionBaseElement, "TaxAmount", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			fieldElement = this.AppendNewElement(transactionBaseElement, "ShippingAmount", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			XmlElement addressElement = this.AppendNewElement(customerElement, "Address", null);
			fieldElement = this.AppendNewElement(addressElement, "EmailAddress", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			fieldElement = this.AppendNewElement(addressElement, "Telephone", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			fieldElement = this.AppendNewElement(addressElement, "Fax", null);
			this.AppendNewElement(fieldElement, "Enabled", "false");
			this.AppendNewElement(fieldElement, "Visible", "false");
			this.AppendNewElement(singlePaymentElement, "PostAuthorizationAnalysis", "false");
		}
		/// <summary>
		/// The order matters. The ID is fetched first because both builds read TransactionId; then
		/// the masked build is logged and the unmasked build is sent. Any exception from creating
		/// the client, building, the call or CreateResponse is logged and becomes a null return, so
		/// callers must check for null.
		/// </summary>
		public TORDALORResponseDocument Execute()
		{
			try
			{
				IModuleClient moduleClient = (IModuleClient)InterfaceFactory.CreateInterface("clSedApi.dll", "clSedApi.ModuleClient", "IModuleClient");
				this.TransactionId = moduleClient.GetUniqueID();
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Actual TORDALOR request -------------------------------------------------------------");
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, ToFormattedXml());
				IModuleResponse mr = moduleClient.GetResponse(this.ToXml());
				return this.CreateResponse(mr);
			}
			catch (System.Exception ex)
			{
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Unhandled exception during TORDALOR SDK call");
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, ex.Message);
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, ex.StackTrace);
			}
			return null;
		}
		/// <summary>
		/// Subclasses override this to return the response type that matches their request.
		/// </summary>
		protected virtual TORDALORResponseDocument CreateResponse(IModuleResponse mr)
		{
			return new TORDALORResponseDocument(mr);
		}

		/// <summary>
		/// A null or empty value still produces an element, only without text; a null Company
		/// value, for example, serializes as &lt;Company /&gt;.
		/// </summary>
		protected XmlElement AppendNewElement(XmlElement parentElement, string newElementName, string newElementValue)
		{
			XmlElement xmlElement = this.Document.CreateElement(newElementName);
			if (!string.IsNullOrEmpty(newElementValue))
			{
				xmlElement.InnerText = newElementValue;
			}
			parentElement.AppendChild(xmlElement);
			return xmlElement;
		}

		protected XmlComment AppendNewComment(XmlElement parentElement, string comment)
		{
			XmlComment xmlComment = this.Document.CreateComment(comment);
			parentElement.AppendChild(xmlComment);
			return xmlComment;
		}

		/// <summary>
		/// Unlike AppendNewElement, a null or empty value adds nothing, and the method then returns
		/// null.
		/// </summary>
		protected XmlElement ConditionallyAppendNewElement(XmlElement parentElement, string newElementName, string newElementValue)
		{
			XmlElement xmlElement = null;
			if (!string.IsNullOrEmpty(newElementValue))
			{
				xmlElement = this.Document.CreateElement(newElementName);
				xmlElement.InnerText = newElementValue;
				parentElement.AppendChild(xmlElement);
			}
			return xmlElement;
		}
		/// <summary>
		/// Returns an empty string when the key is missing or its value is null; otherwise returns
		/// the value's ToString.
		/// </summary>
		public static string SafeGetValue(Dictionary<string, object> values, string key)
		{
			string result;
			if (values.ContainsKey(key) && values[key] != null)
			{
				result = values[key].ToString();
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}
	}
}
