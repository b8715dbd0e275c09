/*
 * Abstract base for a collected-data record whose five fields live in a CollectDataBase object
 * that each subclass supplies through CreateModel. Construction runs Initialize, which calls
 * CreateModel first and then copies the fields from a Sage50InstanceData. The second constructor
 * then overwrites those fields with the values from an existing CollectDataBase. Validation checks
 * all five fields through the protected Validate methods, and equality compares the wrapped data
 * objects. Static helpers run AES string encryption and decryption; on any exception they return
 * false and leave the input unchanged.
 */
using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.CollectData.WebService.Data;
using static Sage.Zenvato.Common.FlavorManager;
using System;

namespace Sage.Zenvato.CollectData
{
    public abstract class CollectDataModel
    {
        /// <summary>
        /// Subclasses must assign Data here, because Initialize calls this before any property
        /// setter, and every setter writes through m_data.
        /// </summary>
        protected abstract void CreateModel();
        
        // Constructors
        public CollectDataModel(Sage50InstanceData inst)
        {
            Initialize(inst);
        }
        /// <summary>
        /// Runs the instance-based constructor first, so values from data replace the ones just
        /// copied from inst.
        /// </summary>
        public CollectDataModel(CollectDataBase data, Sage50InstanceData inst) : this(inst)
        {
            this.AccountId = data.AccountId;
            this.SerialNumber = data.SerialNumber;
            this.Version = data.Version;
            this.ProductTypeCode = data.ProductTypeCode;
            this.SeatCount = data.SeatCount;
        }
        
        // Properties
        public static string DateFormat { get { return "yyyyMMdd"; } }
        public static int AccountIdLength { get { return 10; } }
        public static int SerialNumberLength { get { return 21; } }
        public static int VersionLength { get { return 6; } }
        /// <summary>
        /// Each of these properties reads and writes the wrapped CollectDataBase directly; the
        /// model keeps no copy of its own.
        /// </summary>
        public string AccountId { get { return m_data.AccountId; } set { m_data.AccountId = value; } }
        public string SerialNumber { get { return m_data.SerialNumber; } set { m_data.SerialNumber = value; } }
        public string Version { get { return m_data.Version; } set { m_data.Version = value; } }
        public int ProductTypeCode { get { return m_data.ProductTypeCode; } set { m_data.ProductTypeCode = value; } }
        public int SeatCount { get { return m_data.SeatCount; } set { m_data.SeatCount = value; } }		
        
        protected CollectDataBase Data { get { return m_data; } set { m_data = value; } }
        CollectDataBase m_data;

        
        // Overrides
        public override bool Equals(object obj)
        {
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Requiring the same runtime type makes the later cast non-null, so two different
			// subclasses never compare equal even when their data matches.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			
            CollectDataModel other = obj as CollectDataModel;
			return m_data.Equals(other.m_data);
		}
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        
        // Validation
        public virtual bool ValidateModelData()
        {
            // Stops at the first failing check, in the order listed.
            return
            (
                ValidateAccountId() &&
                ValidateSerialNumber() &&
                ValidateVersion() &&
                ValidateProductTypeCode() &&
                ValidateSeatCount()
            );
        }
		internal static bool EncryptString(string input, out string output)
        {
			bool success = false;
            // Because output is set before the call, a failed call hands back the original string.
            output = input;
            try
			{
				// Passing true to StrCrypter_Aes selects the encrypting direction; DecryptString
				// passes false.
				output = BinaryDataConvUtil.StrCrypter_Aes(input, true);
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
			return success;
		}
		internal static bool DecryptString(string input, out string output)
        {
			bool success = false;
            output = input;
            try
			{
				output = BinaryDataConvUtil.StrCrypter_Aes(input, false);
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
			return success;
		}
        /// <summary>
        /// Virtual and called from the base constructor, so an override runs before any subclass
        /// constructor body has set its own fields.
        /// </summary>
        protected virtual void Initialize(Sage50InstanceData inst)
        {
			CreateModel();
            AccountId = inst.AtlasCustomerId;
            SerialNumber = inst.SerialNumber;
            Version = inst.Version;
            ProductTypeCode = inst.ProductTypeCode;
            SeatCount = inst.SeatCount;
        }
        protected bool ValidateAccountId()
        {
            if (AccountId == null)
            {
                return false;
            }
            // The value must be exactly ten characters; padding counts towards the length.
            if (AccountId.Length != AccountIdLength)
            {
                return false;
            }

            double accountNumber = 0;
            // Only the trimmed text must parse, so " 123456789" passes (ten characters, parses as
            // 123456789), while "12345abcde" fails.
            if (!double.TryParse(AccountId.Trim(), out accountNumber))
            {
                return false;
            }
            
			return true;
        }
        protected bool ValidateSerialNumber()
        {
            if (SerialNumber == null)
            {
                return false;
            }
            // An empty serial number passes, since only the upper bound of 21 is checked.
            if (SerialNumber.Length > SerialNumberLength)
            {
                return false;
            }            
			return true;
        }
        protected bool ValidateVersion()
        {
            if (Version == null)
            {
                return false;
            }
            if (Version.Length > VersionLength)
            {
                return false;
            }           
			return true;
        }
		protected bool ValidateProductTypeCode()
        {
			// The code has to be a defined value of WelvivioProductTypeCode; combined flag values
			// are rejected.
			if (!Enum.IsDefined(typeof(WelvivioProductTypeCode), ProductTypeCode))
			{
				return false;
			}
			return true;
		}
		protected bool ValidateSeatCount()
        {
            // Zero and negative counts are rejected; the minimum valid count is 1.
            if (SeatCount <= 0)
            {
                return false;
            }
			return true;
        }
    }
}
