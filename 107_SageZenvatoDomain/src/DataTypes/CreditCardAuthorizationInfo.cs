/*
 * Exposes a receipt's credit card authorization fields as a view over the business-layer
 * CashReceipt behind a domain receipt entity. Every getter reads the receipt directly. Every
 * setter first runs PrePropertySet, which locks the authorization fields once the receipt is
 * authorized and checks the format of the last four digits; only then does it write to the
 * receipt. Any exception from either step is passed through ExceptionTranslator with the domain
 * entity, so callers see domain exceptions. The billing address is wrapped lazily and cached.
 */
using System;
using System.Text.RegularExpressions;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

using dbm = Sage.Zenvato.DataAccess.PervasiveDbManager;

namespace Sage.Zenvato.Domain.DataTypes
{
	public class CreditCardAuthorizationInfo
	{
		#region Constructors...
		/// <summary>
		/// For a plain cash receipt the business object comes from MyEntity and must cast to
		/// CashReceipt, or the cast throws. Both constructors store the entity in a Check-typed
		/// property, so both receipt kinds must derive from Check.
		/// </summary>
		public CreditCardAuthorizationInfo(CompanyContext owningContext, Entities.CashReceipt domainEntity)
		{
            CompanyContext = owningContext;
            BLLReceipt = ((CashReceipt)domainEntity.MyEntity);
            DomainEntity = domainEntity;
        }

        /// <summary>
        /// The advance receipt's MyEntity is assigned without a cast, so it is already typed as a
        /// CashReceipt.
        /// </summary>
        public CreditCardAuthorizationInfo(CompanyContext owningContext, Entities.AdvanceCashReceipt domainEntity)
        {
            CompanyContext = owningContext;
            BLLReceipt = domainEntity.MyEntity;
            DomainEntity = domainEntity;
        }
        #endregion


        #region Public Members
        /// <summary>
        /// Null until Address is first read; after that the same wrapper is returned on every read.
        /// </summary>
        private Entities.NameAndAddress m_Address;

        public Domain.Entities.NameAndAddress Address
        {
            get {
                //N.B. - For efficiency sake only creates the NameAndAddress object as necessary.
                if (m_Address == null)
                    m_Address = new Entities.NameAndAddress(CompanyContext, BLLReceipt.CreditCardAddress);

                return m_Address;
            }
        }

        public string AuthorizationCode
        {
			get { return BLLReceipt.CreditCardAuthorizationCode; }
			set
            {
                try
                {
                    // Validation runs before the assignment, so a rejected value never reaches the
                    // receipt.
                    PrePropertySet("AuthorizationCode", value);
					BLLReceipt.CreditCardAuthorizationCode = value;
				}
                catch (Exception domainExceptionToBeTranslated)
                {
                    // Re-interpret the exceptions thrown by transaction object into Domain Exceptions if needed.
                    throw ExceptionTranslator.TranslateDomainException(DomainEntity, domainExceptionToBeTranslated);
                }
            }
        }

        /// <summary>
        /// Twelve 'X' characters that stand in front of the last four digits in the stored masked
        /// number.
        /// </summary>
        private readonly string s_CreditCardMaskPrefix = "XXXXXXXXXXXX";

        public string LastFourDigits
        {
            // Strips the mask to return the digits: a stored "XXXXXXXXXXXX1234" reads as "1234",
            // and an empty stored value reads as empty.
            get { return BLLReceipt.CreditCardMaskedNumber.Replace(s_CreditCardMaskPrefix, string.Empty); }
            set
            {
                try
                {
                    PrePropertySet("LastFourDigits", value);
                    // A value such as "1234" is stored as the prefix plus the digits. Null or
                    // empty clears the stored masked number to an empty string.
                    if (!string.IsNullOrEmpty(value))
                        BLLReceipt.CreditCardMaskedNumber = s_CreditCardMaskPrefix + value;
                    else
                        BLLReceipt.CreditCardMaskedNumber = string.Empty;
                }
                catch (Exception domainExceptionToBeTranslated)
                {
                    // Re-interpret the exceptions thrown by transaction object into Domain Exceptions if needed.
                    throw ExceptionTranslator.TranslateDomainException(DomainEntity, domainExceptionToBeTranslated);
                }
            }
        }

        public DateTime? ExpirationDate
        {
            get { return BLLReceipt.CreditCardDate; }
            set
            {
                try
                {
                    PrePropertySet("ExpirationDate", value);
                    BLLReceipt.CreditCardDate = value;
                }
                catch (Exception domainExceptionToBeTranslated)
                {
                    // Re-interpret the exceptions thrown by transaction object into Domain Exceptions if needed.
                    throw ExceptionTranslator.TranslateDomainException(DomainEntity, domainExceptionToBeTranslated);
                }
            }
        }

        public string Note
        {
            get { return BLLReceipt.CreditCardNote; }
            set
            {
                try
                {
                    PrePropertySet("Note", value);
                    BLLReceipt.CreditCardNote = value;
                }
                catch (Exception domainExceptionToBeTranslated)
                {
                    // Re-interpret the exceptions thrown by transaction object into Domain Exceptions if needed.
                    throw ExceptionTranslator.TranslateDomainException(DomainEntity, domainExceptionToBeTranslated);
                }
            }
        }

        public decimal AmountAuthorized
        {
            get { return BLLReceipt.CreditCardAmountAuthorized; }
            set
            {
                try
                {
                    PrePropertySet("AmountAuthorized", value);
                    BLLReceipt.CreditCardAmountAuthorized = value;
                }
                catch (Exception domainExceptionToBeTranslated)
                {
                    // Re-interpret the exceptions thrown by transaction object into Domain Exceptions if needed.
                    throw ExceptionTranslator.TranslateDomainException(DomainEntity, domainExceptionToBeTranslated);
                }
            }
        }

        /// <summary>
        /// Read-only here; the status is set on the receipt elsewhere, and PrePropertySet consults
        /// it.
        /// </summary>
        public CreditCardAuthStatus AuthorizationStatus
        {
            get { return BLLReceipt.CreditCardAuthorizationStatus; }
        }
        #endregion







        #region Private Members
        private CompanyContext CompanyContext { get; set; }

        /// <summary>
        /// Declared as Check but holds either receipt kind. PrePropertySet reads its Original
        /// entity, and the setters pass it to the exception translator.
        /// </summary>
        private Entities.Check DomainEntity { get; set; }
        private CashReceipt BLLReceipt { get; set; }
        #endregion



        #region Protected Members
        /// <summary>
        /// Throws instead of returning a result. It throws ReadOnlyEntityException when a locked
        /// field is changed on an authorized receipt, and ValidationException when the collected
        /// format problems contain an error. The newValue argument is only inspected for
        /// LastFourDigits, where it must be a string.
        /// </summary>
        protected void PrePropertySet(string propertyName, object newValue)
        {
            string currentCCAuthCode = string.Empty;

            // The authorization code is read from the Original receipt, not the current one. A
            // code entered on this unsaved edit therefore does not lock the fields; only one that
            // existed before does. If Original is not a CashReceipt, it counts as having no code.
            CashReceipt originalReceipt = this.DomainEntity.MyEntity.Original as CashReceipt;
            if (null != originalReceipt)
            {
                currentCCAuthCode = originalReceipt.CreditCardAuthorizationCode;
            }


            // Either condition is enough: a status of JAS_Authorized locks the fields even without
            // a stored code, and a stored code locks them whatever the status.
            bool isReceiptAlreadyAuthorized = ((BLLReceipt.CreditCardAuthorizationStatus == CreditCardAuthStatus.JAS_Authorized) || !string.IsNullOrEmpty(currentCCAuthCode));

            ValidationProblemList problems = new ValidationProblemList();



            // Only these four fields are locked; Note stays editable after authorization. This
            // check runs before the format check, so an authorized receipt reports read-only
            // rather than a format problem.
            if (propertyName == "AuthorizationCode" || propertyName == "ExpirationDate" || propertyName == "AmountAuthorized" || propertyName == "LastFourDigits")
            {
                if (isReceiptAlreadyAuthorized)
                {
                    throw new ReadOnlyEntityException(string.Format("You cannot modify {0} on the receipt after the credit card information has been authorized.", propertyName));
                }
            }


            // An empty or null value skips the format check, because it means clearing the masked
            // number.
            if (propertyName == "LastFourDigits")
            {
                string newValueStr = (string)newValue;
                if (!string.IsNullOrEmpty(newValueStr))
                {
                    // The length check combined with the regex means exactly four digits: "12a4"
                    // and "123" are both rejected.
                    if (newValueStr.Length != 4 || !Regex.IsMatch(newValueStr, @"\d{4}"))
                    {
                        problems.Add(new InvalidFormatProblem(ProblemSeverity.Error, propertyName, "LastFourDigits must be four digits long and only contain numbers."));
                    }
                }
            }



            // Problems are gathered first and thrown together as one ValidationException.
            if (!problems.HadNoErrors)
            {
                throw new ValidationException(problems);
            }


        }
        #endregion

    }
}
