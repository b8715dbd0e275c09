/*
 * Wraps the module's reply to a TORDALOR request and exposes its fields as typed properties. The
 * constructor parses the reply text only when the module status is Success. When that text is
 * empty or not well-formed, Document is set to null, so IsValid is false and every lookup returns
 * its fallback. Most properties read paths relative to the overridable BaseXpath. ResultCode and
 * Message map the module status when it is not Success. MarshalToResponseValues copies the results
 * into the caller's dictionaries.
 */
using clSedApi;
using PAWHELPLib;
using Sage.Framework.EFT.Interfaces;
using System;
using System.Collections.Generic;

namespace Sage.Framework.EFT.Acquirer
{
	public class TORDALORResponseDocument : TORDALORDocument
	{
		/// <summary>
		/// Cast directly from the module's integer status; an integer with no member here still
		/// casts, and it reaches the default branches below.
		/// </summary>
		protected enum TORDALORStatusCodes
		{
			Undefined = -1,
			Success = 0,
			InvalidRequestData = 1,
			CommunicationStartupError = 2,
			CommunicationError = 3,
			ModuleConfigurationNotFound = 4,
			CommunicationRecoveryError = 5,
			UserCanceled = 6,
			UITimeout = 7,
			InternetConnectionError = 8,
			StatusCode9 = 9,
			RemoteDataError = 10
		}

		/// <summary>
		/// The status is read once here. For any status other than Success the reply text is not
		/// parsed; only the code and description are logged.
		/// </summary>
		public TORDALORResponseDocument(IModuleResponse mr)
		{
			this.Response = mr;
			TORDALORResponseDocument.TORDALORStatusCodes tordaLorStatusCodes = (TORDALORResponseDocument.TORDALORStatusCodes)this.Response.GetStatusCode();
			if (tordaLorStatusCodes == TORDALORResponseDocument.TORDALORStatusCodes.Success)
			{
				this.LoadResponseXml(this.Text);
				return;
			}
			EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Status code: {0}", new object[]
			{
				mr.GetStatusCode()
			});
			EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Status description: {0}", new object[]
			{
				mr.GetStatusDescription()
			});
		}

		/// <summary>
		/// Logs a banner, then either parses and logs the reply, or sets Document to null and logs
		/// the reason.
		/// </summary>
		protected void LoadResponseXml(string xml)
		{
			EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Actual TORDALOR response -------------------------------------------------------------");
			if (!string.IsNullOrEmpty(xml))
			{
				this.Document = new System.Xml.XmlDocument();
				// A null resolver keeps LoadXml from fetching any external DTD or entity that the
				// reply refers to.
				this.Document.XmlResolver = null;
				try
				{
					this.Document.LoadXml(xml);
					// ToFormattedXml is virtual, so a subclass override runs here while the
					// constructor is still executing.
					EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, ToFormattedXml());
				}
				catch (System.Xml.XmlException e)
				{
					// A malformed reply is handled like an empty one: IsValid is false and the
					// constructor does not throw.
					this.Document = null;
					EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, e.Message);
				}
				
			}
			else
			{
				this.Document = null;
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Warning, "The TORDALOR response XML text was empty. This is an unexpected condition.");
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Status code: {0}", new object[]
				{
					this.Response.GetStatusCode()
				});
				EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Status description: {0}", new object[]
				{
					this.Response.GetStatusDescription()
				});
			}
		}

		/// <summary>
		/// Set once by the constructor; StatusCode, Text, StatusDescription, ResultCode and Message
		/// all query it on every read without caching.
		/// </summary>
		protected IModuleResponse Response { get; set; }
		/// <summary>
		/// Prefix for every relative lookup. For example, "Response/ResponseCode" resolves to
		/// /Response_v1/PaymentResponses/PaymentResponseType/Response/ResponseCode. Subclasses
		/// override it for other reply shapes.
		/// </summary>
		protected virtual string BaseXpath
		{
			get
			{
				return "/Response_v1/PaymentResponses/PaymentResponseType/";
			}
		}

		public bool IsValid
		{
			get
			{
				return this.Document != null;
			}
		}
		public int StatusCode
		{
			get
			{
				return this.Response.GetStatusCode();
			}
		}
		public string Text
		{
			get
			{
				return this.Response.GetResponseText();
			}
		}
		public string StatusDescription
		{
			get
			{
				return this.Response.GetStatusDescription();
			}
		}
		/// <summary>
		/// On Success, the reply's ResponseIndicator decides the result through
		/// TranslateResultCode. Otherwise the status maps directly: 3 or 8 give SystemError, 6 or 7
		/// give Timeout, and 4, 9, 10, -1 or any unlisted value give NotSupported.
		/// </summary>
		public ResultCodes ResultCode
		{
			get
			{
				TORDALORResponseDocument.TORDALORStatusCodes tordaLorStatusCodes = (TORDALORResponseDocument.TORDALORStatusCodes)this.Response.GetStatusCode();
				ResultCodes result;
				if (tordaLorStatusCodes == TORDALORResponseDocument.TORDALORStatusCodes.Success)
				{
					result = this.TranslateResultCode(this.SafeGetValue("Response/ResponseIndicator", ""));
				}
				else
				{
					switch (tordaLorStatusCodes)
					{
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationStartupError:
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationError:
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationRecoveryError:
					case TORDALORResponseDocument.TORDALORStatusCodes.InternetConnectionError:
						result = ResultCodes.SystemError;
						break;
					case TORDALORResponseDocument.TORDALORStatusCodes.ModuleConfigurationNotFound:
						result = ResultCodes.NotSupported;
						break;
					case TORDALORResponseDocument.TORDALORStatusCodes.InvalidRequestData:
						result = ResultCodes.ProcessorError;
						break;
					case TORDALORResponseDocument.TORDALORStatusCodes.UserCanceled:
					case TORDALORResponseDocument.TORDALORStatusCodes.UITimeout:
						result = ResultCodes.Timeout;
						break;
					default:
						result = ResultCodes.NotSupported;
						break;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Also read by TranslateResultCode and Message; it is empty when no document was loaded.
		/// </summary>
		public string Code
		{
			get
			{
				return this.SafeGetValue("Response/ResponseCode", "");
			}
		}
		/// <summary>
		/// On Success the reply message is used, with the code in front for processor errors, as in
		/// "Error 411411: text". Otherwise the module description is used. Statuses 2, 3 and 5
		/// replace it with one resource string and 4 with another; status 8 keeps the module text.
		/// An empty description falls back to the enum name, such as "UITimeout", or to the bare
		/// number for unlisted values.
		/// </summary>
		public string Message
		{
			get
			{
				TORDALORResponseDocument.TORDALORStatusCodes tordaLorStatusCodes = (TORDALORResponseDocument.TORDALORStatusCodes)this.Response.GetStatusCode();
				string result;
				if (tordaLorStatusCodes == TORDALORResponseDocument.TORDALORStatusCodes.Success)
				{
					if (this.ResultCode == ResultCodes.ProcessorError)
					{
						result = string.Format("Error {0}: {1}", this.SafeGetValue("Response/ResponseCode", ""), this.SafeGetValue("Response/ResponseMessage", ""));
					}
					else
					{
						result = this.SafeGetValue("Response/ResponseMessage", "");
					}
				}
				else
				{
					string description = this.Response.GetStatusDescription();
					switch (tordaLorStatusCodes)
					{
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationStartupError:
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationError:
					case TORDALORResponseDocument.TORDALORStatusCodes.CommunicationRecoveryError:
						description = StringResources.SEM_Status_Network_Error;
						break;
					case TORDALORResponseDocument.TORDALORStatusCodes.ModuleConfigurationNotFound:
						description = StringResources.SEM_Status_Not_Running;
						break;
					default:
						if (string.IsNullOrEmpty(description))
						{
							description = tordaLorStatusCodes.ToString();
						}
						break;
					}
					result = description;
				}
				return result;
			}
		}
		public string AuthorizationCode
		{
			get
			{
				return this.SafeGetValue("TransactionResponse/AuthCode", "");
			}
		}
		/// <summary>
		/// The value is upper-cased first, so "x" matches like "X". A single space maps to SNU; an
		/// empty or missing value, or any other letter, gives NotSupported.
		/// </summary>
		public AVSResultCodes AVSResultCode
		{
			get
			{
				string avsResult = this.SafeGetValue("TransactionResponse/AVSResult", "");
				string upperAvsResult;
				if ((upperAvsResult = avsResult.ToUpper()) != null)
				{
					if (upperAvsResult == "X")
					{
						return AVSResultCodes.YYY;
					}
					if (upperAvsResult == "Y")
					{
						return AVSResultCodes.YNY;
					}
					if (upperAvsResult == "A")
					{
						return AVSResultCodes.ANY;
					}
					if (upperAvsResult == "W")
					{
						return AVSResultCodes.NYZ;
					}
					if (upperAvsResult == "Z")
					{
						return AVSResultCodes.YYZ;
					}
					if (upperAvsResult == "N")
					{
						return AVSResultCodes.NNN;
					}
					if (upperAvsResult == "U")
					{
						return AVSResultCodes.UUU;
					}
					if (upperAvsResult == "R")
					{
						return AVSResultCodes.RRR;
					}
					if (upperAvsResult == "E")
					{
						return AVSResultCodes.ERR;
					}
					if (upperAvsResult == "S" || upperAvsResult == " ")
					{
						return AVSResultCodes.SNU;
					}
				}
				return AVSResultCodes.NotSupported;
			}
		}
		/// <summary>
		/// Upper-cased like the AVS value; "P" and any unknown or missing value both give
		/// NotSupported.
		/// </summary>
		public CVVResultCodes CVVResultCode
		{
			get
			{
				string cvvResult = this.SafeGetValue("TransactionResponse/CVVResult", "");
				string upperCvvResult;
				if ((upperCvvResult = cvvResult.ToUpper()) != null)
				{
					if (upperCvvResult == "P")
					{
						return CVVResultCodes.NotSupported;
					}
					if (upperCvvResult == "M")
					{
						return CVVResultCodes.Matched;
					}
					if (upperCvvResult == "N")
					{
						return CVVResultCodes.NotMatched;
					}
					if (upperCvvResult == "S")
					{
						return CVVResultCodes.ShouldHaveBeenPresent;
					}
					if (upperCvvResult == "U")
					{
						return CVVResultCodes.Unavailable;
					}
				}
				return CVVResultCodes.NotSupported;
			}
		}
		public string Reference
		{
			get
			{
				return this.SafeGetValue("TransactionResponse/VANReference", "");
			}
		}
		public string TransactionID
		{
			get
			{
				return this.SafeGetValue("TransactionResponse/TransactionID", "");
			}
		}
		public string Last4
		{
			get
			{
				return this.SafeGetValue("TransactionResponse/Last4", "");
			}
		}
		/// <summary>
		/// True only when the VaultResponse element has non-empty inner text; an element that is
		/// present but empty counts as no vault response.
		/// </summary>
		public bool HasVaultResponse
		{
			get
			{
				return !string.IsNullOrEmpty(this.SafeGetValue("VaultResponse", ""));
			}
		}
		/// <summary>
		/// Missing or unparsable text gives 0, so HasAmount is needed to tell a zero amount from an
		/// absent one.
		/// </summary>
		public decimal Amount
		{
			get
			{
				// Convert.ToDecimal parses with the invariant culture, so the reply's decimal
				// separator is read the same whatever the machine's locale.
				decimal result = new decimal(0);
				string s = this.SafeGetValue("TransactionResponse/Amount", "");
				try
				{
					result = Convert.ToDecimal(s, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
				}
				return result;
			}
		}
		/// <summary>
		/// Checks presence only, so an empty Amount element still counts and then reads as 0.
		/// </summary>
		public bool HasAmount
		{
			get
			{
				return this.ResponseElementExists("TransactionResponse/Amount");
			}
		}
		public bool HasCustomer
		{
			get
			{
				return this.ResponseElementExists("Customer");
			}
		}
		/// <summary>
		/// Joins the non-empty parts with single spaces and adds no stray spaces: first "A", no MI
		/// and last "C" give "A C", and all empty gives an empty string.
		/// </summary>
		public string CardHolderName
		{
			get
			{
				string name = this.SafeGetValue("Customer/Name/FirstName", "");
				string middleInitial = this.SafeGetValue("Customer/Name/MI", "");
				string lastName = this.SafeGetValue("Customer/Name/LastName", "");
				if (!string.IsNullOrEmpty(middleInitial))
				{
					if (!string.IsNullOrEmpty(name))
					{
						name += " ";
					}
					name += middleInitial;
				}
				if (!string.IsNullOrEmpty(lastName))
				{
					if (!string.IsNullOrEmpty(name))
					{
						name += " ";
					}
					name += lastName;
				}
				return name;
			}
		}
		public string CardHolderAddressLine1
		{
			get
			{
				return this.SafeGetValue("Customer/Address/AddressLine1", "");
			}
		}
		public string CardHolderCity
		{
			get
			{
				return this.SafeGetValue("Customer/Address/City", "");
			}
		}
		public string CardHolderState
		{
			get
			{
				return this.SafeGetValue("Customer/Address/State", "");
			}
		}
		public string CardHolderZip
		{
			get
			{
				return this.SafeGetValue("Customer/Address/ZipCode", "");
			}
		}
		public string CardHolderCountry
		{
			get
			{
				return this.SafeGetValue("Customer/Address/Country", "");
			}
		}
		public string VaultGuid
		{
			get
			{
				return this.SafeGetValue("VaultResponse/GUID", "");
			}
		}
		public string VaultExpirationDate
		{
			get
			{
				return this.SafeGetValue("VaultResponse/ExpirationDate", "");
			}
		}
		/// <summary>
		/// A gives Approved and E gives Error. X is refined by Code: 000000 gives Validated, 000002
		/// gives Timeout, and 411411 or any code starting with 9 gives ProcessorError, so 912345
		/// becomes ProcessorError; any other code gives Error. Any other indicator, empty included,
		/// gives NotSupported. Only the indicator is matched case-insensitively.
		/// </summary>
		protected ResultCodes TranslateResultCode(string tordalorResultCode)
		{
			string upperResultCode;
			if ((upperResultCode = tordalorResultCode.ToUpper()) != null)
			{
				if (upperResultCode == "A")
				{
					return ResultCodes.Approved;
				}
				if (upperResultCode == "E")
				{
					return ResultCodes.Error;
				}
				if (upperResultCode == "X")
				{
					if (!string.IsNullOrEmpty(this.Code))
					{
						string code = this.Code;
						if (code == "000000")
						{
							return ResultCodes.Validated;
						}
						if (code == "000002")
						{
							return ResultCodes.Timeout;
						}
						if (code == "411411")
						{
							return ResultCodes.ProcessorError;
						}
						if (this.Code.StartsWith("9"))
						{
							return ResultCodes.ProcessorError;
						}
					}
					return ResultCodes.Error;
				}
			}
			return ResultCodes.NotSupported;
		}
		/// <summary>
		/// Fills responseValues with the result fields and also writes card-holder details back
		/// into requestValues, so the caller's request dictionary changes. Optional keys are added
		/// only when present: AuthorizationAmount when the Amount element exists,
		/// MaskedPrimaryAccountNumber when Last4 is non-empty, and customer fields only under a
		/// Customer element and only when non-empty.
		/// </summary>
		public virtual void MarshalToResponseValues(Dictionary<string, object> requestValues, Dictionary<string, object> responseValues)
		{
			responseValues["ResultCode"] = this.ResultCode;
			responseValues["RawResultCode"] = this.Code;
			responseValues["AuthorizationCode"] = this.AuthorizationCode;
			responseValues["Message"] = this.Message;
			responseValues["CVVResultCode"] = this.CVVResultCode;
			responseValues["AVSResultCode"] = this.AVSResultCode;
			responseValues["Reference"] = this.Reference;
			responseValues["TransactionID"] = this.TransactionID;
			if (this.HasAmount)
			{
				responseValues["AuthorizationAmount"] = this.Amount;
			}
			if (!string.IsNullOrEmpty(this.Last4))
			{
				responseValues["MaskedPrimaryAccountNumber"] = this.Last4;
			}
			if (this.HasCustomer)
			{
				if (!string.IsNullOrEmpty(this.CardHolderName))
				{
					requestValues["CardHolderName"] = this.CardHolderName;
					responseValues["CardHolderName"] = this.CardHolderName;
				}
				if (!string.IsNullOrEmpty(this.CardHolderAddressLine1))
				{
					requestValues["CardHolderAddress"] = this.CardHolderAddressLine1;
				}
				if (!string.IsNullOrEmpty(this.CardHolderCity))
				{
					requestValues["CardHolderCity"] = this.CardHolderCity;
				}
				if (!string.IsNullOrEmpty(this.CardHolderState))
				{
					// States longer than two characters go through
					// StateNames.GetStateAbbreviation; two or fewer characters are copied, so "TX"
					// stays "TX".
					if (this.CardHolderState.Length > 2)
					{
						requestValues["CardHolderState"] = StateNames.GetStateAbbreviation(this.CardHolderState);
					}
					else
					{
						requestValues["CardHolderState"] = this.CardHolderState;
					}
				}
				if (!string.IsNullOrEmpty(this.CardHolderZip))
				{
					requestValues["CardHolderZip"] = this.CardHolderZip;
				}
				if (!string.IsNullOrEmpty(this.CardHolderCountry))
				{
					requestValues["CardHolderCountry"] = this.CardHolderCountry;
				}
			}
		}
		/// <summary>
		/// Relative lookup under BaseXpath; returns notfoundvalue when no document was loaded.
		/// </summary>
		public string SafeGetValue(string relativeXpath, string notfoundvalue)
		{
			string result;
			if (this.Document == null)
			{
				result = notfoundvalue;
			}
			else
			{
				result = this.SafeGetValueByXPath(this.BaseXpath + relativeXpath, notfoundvalue);
			}
			return result;
		}
		/// <summary>
		/// Takes an absolute XPath. SelectSingleNode returns the first match, and its InnerText
		/// joins the text of all descendants.
		/// </summary>
		public string SafeGetValueByXPath(string xpath, string notfoundvalue)
		{
			if (this.Document != null)
			{
				System.Xml.XmlNode xmlNode = this.Document.DocumentElement.SelectSingleNode(xpath);
				if (xmlNode != null)
				{
					return xmlNode.InnerText;
				}
			}
			return notfoundvalue;
		}

		/// <summary>
		/// Tests presence only; the element's text does not matter.
		/// </summary>
		protected bool ResponseElementExists(string relativeXpath)
		{
			if (this.Document != null)
			{
				System.Xml.XmlNode xmlNode = this.Document.DocumentElement.SelectSingleNode(this.BaseXpath + relativeXpath);
				return xmlNode != null;
			}
			return false;
		}
	}
}
