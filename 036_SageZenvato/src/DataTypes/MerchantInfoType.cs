using System;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.DataTypes
{
  /// <summary>
  /// Encapsulates all business logic for a Merchant Information data property.
  /// </summary>
  [Serializable]
  public sealed class MerchantInfoType : 
    ValidatingComponent, 
    IMergeable
  {
    #region Private constants
    /// <summary>
    /// Name used in merge exceptions to identify this class.
    /// </summary>
    private const string CLASS_NAME = "InfoType";

    private const string FLD_KEY = "Key";
    private const string FLD_ID = "Id";

    /// <summary>
    /// Limits apply to the plain text and are checked only by validation.
    /// </summary>
    public const int LENGTH_ID = 31;
    public const int LENGTH_KEY = 31;
    #endregion

    /// <summary>
    /// Holds the encrypted form; the plain Id and Key live in the fields below and are copied into
    /// and out of this by EncryptData and DecryptData.
    /// </summary>
    private MerchantInfoData m_data;

    #region Initialization
    /// <summary>
    /// Initializes a new instance of the <see cref="MerchantInfoType"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this object.  This is the
    /// object that can track changes on this object.
    /// </param>
    /// <param name="parentPropertyName">
    /// The name of the property on the parent as it should appear when calling
    /// PrePropertySet and PostPropertySet.
    /// </param>
    public MerchantInfoType(ITracksChanges parent,
      string parentPropertyName,
      MerchantInfoData data) :
      base(parent, parentPropertyName)
    {
      Data = data;
    }

    /// <summary>
    /// Gets/Sets the underlying data that this object uses to store itself.  This is done to 
    /// prevent objects with this class as a member from exposing the struct in an assembly outside
    /// of the current one.
    /// </summary>
    internal MerchantInfoData Data
    {
      // Reading the data encrypts the current plain values first, so callers always see storage
      // that matches Id and Key.
      get
      {
        EncryptData();
        return m_data;
      }

      // Setting the data decrypts it at once, replacing Id and Key; a null value makes DecryptData
      // throw.
      set
      {
        m_data = value;
        DecryptData();
      }
    }
    #endregion

    #region Properties

    private string m_id = string.Empty;
    /// <summary>
    /// Gets or sets the Merchant Id.
    /// </summary>
    [ValidateStringLength(MaxLength = MerchantInfoType.LENGTH_ID)]
    public string Id
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_id; }
      set
      {
        if (this.m_id != value)
        {
          PrePropertySet(FLD_ID, m_id, value);

          try
          {
            m_id = value;
          }
          finally
          {
            PostPropertySet(FLD_ID, value);
          }
        }
      }
    }

    private string m_key = string.Empty;
    /// <summary>
    /// Gets or sets the Merchant Key.
    /// </summary>
    [ValidateStringLength(MaxLength = MerchantInfoType.LENGTH_KEY)]
    public string Key
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_key; }

      set
      {
        if (this.m_key != value)
        {
          PrePropertySet(FLD_KEY, m_key, value);

          try
          {
            m_key = value;
          }
          finally
          {
            PostPropertySet(FLD_KEY, value);
          }
        }
      }
    }


    #endregion

    #region Methods
    /// <summary>
    /// Determine if two objects are equal.
    /// </summary>
    /// <param name="obj">
    /// The object to compare to the current instance.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
      if (this == obj)
      {
        return true;
      }

      MerchantInfoType merchantAccountData = obj as MerchantInfoType;
      if (merchantAccountData == null)
      {
        return false;
      }

      return (this.Id == merchantAccountData.Id && this.Key == merchantAccountData.Key);
    }

    /// <summary>
    /// A hashing function for this class.
    /// </summary>
    /// <returns>A hash code for the current InfoType.</returns>
    public override int GetHashCode()
    {
      int value = 0;
      if (m_data != null)
      {
        // Hash uses the plain values, matching Equals, which compares Id and Key rather than the
        // stored data.
        value = (m_id ?? string.Empty).GetHashCode() ^ (m_key ?? string.Empty).GetHashCode();
      }
      return (value);
    }

    /// <summary>
    /// Creates a deep copy clone of this object.  This will call EncryptData to make the values
    /// encrypted in own object before the clone is made.
    /// </summary>
    public override object Clone()
    {
      // Encrypts first so the cloned data carries the current Id and Key; the clone then decrypts
      // them again in its constructor.
      EncryptData();
      MerchantInfoData newData = null;
      if (m_data != null)
      {
        newData = (MerchantInfoData)m_data.Clone();
      }
      return new MerchantInfoType(Parent, ParentPropertyName, newData);
    }

    #region Private encryption methods

    private void DecryptString(int keyId, byte[] sourceBytes, int sourceLength, out string outString)
    {
      // Zero or negative length leaves the output empty without calling the key service.
      outString = string.Empty;
      
      if (sourceLength > 0)
      {
        string decryptString;
        PTKmsServices.Instance().DecryptString(sourceBytes, keyId, out decryptString);
        outString = decryptString;
      }
    }

    /// <summary>
    /// This will call FixDataLength in the data struct and then decrypt m_id and m_key into 
    /// this class.
    /// </summary>
    public void DecryptData()
    {
      // FixDataLength runs first so the stored lengths are correct before they decide whether
      // decryption runs.
      m_data.FixDataLength();
        DecryptString(m_data.KmsKeyId, m_data.Id, m_data.IdLength, out m_id);
        DecryptString(m_data.KmsKeyId, m_data.Key, m_data.KeyLength, out m_key);
    }

    /// <summary>
    /// This will check data for values in it, if it contains only zeros then it will remove them.
    /// There is no need to encrypt empty data.
    /// 
    /// If there is data, then this will encrypt each value and store it back into the data struct.
    /// </summary>
    public void EncryptData()
    {
      // Whitespace-only values count as empty here, so such values are stored as empty data rather
      // than encrypted.
      bool hasId = m_id != null && !String.IsNullOrEmpty(m_id.Trim());
      bool hasKey = m_key != null && !String.IsNullOrEmpty(m_key.Trim());

      // Clear data if not needed
      if (!hasId && !hasKey)
      {
        m_data.SetId(MerchantInfoData.EmptyData);
        m_data.SetKey(MerchantInfoData.EmptyData);
        return;
      }

      int shouldEncrypt = 1;  // true: Ideally we should encrypt all the time to simplify the logic

      byte[] encryptedData;
      int assignedKMSId;
      // The key id is looked up on every call, so data written after a key change records the new
      // key id.
      PTKmsServices.Instance().GetKeyIDByCategory(KMSCategory.GeneralAR_Merchant, out assignedKMSId);
      m_data.KmsKeyId = assignedKMSId;

      // Encryt m_Id 
      if (shouldEncrypt != 0 && !String.IsNullOrEmpty(m_id))
      {
        PTKmsServices.Instance().EncryptString(m_id, m_data.KmsKeyId, out encryptedData);
        m_data.SetId(encryptedData);
      }
      else
      {
        m_data.SetId(MerchantInfoData.EmptyData);
      }

      // Encrypt m_key 
      if (shouldEncrypt != 0 && !String.IsNullOrEmpty(m_key))
      {
        PTKmsServices.Instance().EncryptString(m_key, m_data.KmsKeyId, out encryptedData);
        m_data.SetKey(encryptedData);
      }
      else
      {
        m_data.SetKey(MerchantInfoData.EmptyData);
      }
    }
    #endregion Private encryption methods

    /// <summary>
    /// Merges Id and Key using their plain values, so the comparison is not affected by encryption
    /// producing different bytes.
    /// </summary>
    public override void Merge(object fromDisk, bool throwIfMergeRequired)
    {
      MerchantInfoType diskMerchant = fromDisk as MerchantInfoType;
      if (diskMerchant == null)
      {
        throw new MergePropertyException(CLASS_NAME, "none", this, null);
      }

      object diskValue;
      // Id is merged before Key; if Key cannot merge, Id may already have changed.
      switch (MergeHelper.Merge(GetOriginalFieldValue(FLD_ID, out diskValue), diskValue,
        diskMerchant.Id, Id, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Id = diskMerchant.Id;
          break;
        case MergeAction.CantMerge:
          throw new MergePropertyException(CLASS_NAME, FLD_ID, Id, diskMerchant.Id);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue(FLD_KEY, out diskValue), diskValue,
        diskMerchant.Key, Key, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Key = diskMerchant.Key;
          break;
        case MergeAction.CantMerge:
          throw new MergePropertyException(CLASS_NAME, FLD_KEY, Key, diskMerchant.Key);
      }
    }
    #endregion Methods
  }
}
