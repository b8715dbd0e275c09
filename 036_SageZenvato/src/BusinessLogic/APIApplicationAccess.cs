using System;
using System.Data;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// An outside program's access to the company (the API application access record): who the
    /// program is (name, product, version, publisher, signer, certificate, checksums), the access
    /// the company granted it, and the checksum key that identifies the record.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(APIApplicationAccessDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Int32>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(APIApplicationAccessFactory))]
    public class APIApplicationAccess : ZenvatoBusinessObject, IKeyedData<KeyInfo<Int32>>
    {
        public APIApplicationAccess()
        {
        }

        public APIApplicationAccess(KeyInfoBase key)
            : base(key)
        {
        }

        public APIApplicationAccess(APIApplicationAccessDHO dho)
        {
            SetDHO(dho);
        }

        protected APIApplicationAccessDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as APIApplicationAccessDHO; }
        }

        public KeyInfo<Int32> Key
        {
            get { return MyDHO.Key as KeyInfo<Int32>; }
        }

        protected override EntityDLO DLO
        {
            get { return APIApplicationAccessDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new APIApplicationAccessDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new APIApplicationAccess(DHO.Key);
        }

        public Int32 RecordNumber
        {
            get { return MyDHO.RecordNumber; }
        }

        public String ChecksumKey
        {
            get { return MyDHO.ChecksumKey; }
            set
            {
                if (!Equals(ChecksumKey, value))
                {
                    PrePropertySet("ChecksumKey", ChecksumKey, value);
                    try
                    {
                        MyDHO.ChecksumKey = value;
                    }
                    finally
                    {
                        PostPropertySet("ChecksumKey", value);
                    }
                }
            }
        }

        public String Name
        {
            get { return MyDHO.Name; }
            set
            {
                if (!Equals(Name, value))
                {
                    PrePropertySet("Name", Name, value);
                    try
                    {
                        MyDHO.Name = value;
                    }
                    finally
                    {
                        PostPropertySet("Name", value);
                    }
                }
            }
        }

        public String ProductName
        {
            get { return MyDHO.ProductName; }
            set
            {
                if (!Equals(ProductName, value))
                {
                    PrePropertySet("ProductName", ProductName, value);
                    try
                    {
                        MyDHO.ProductName = value;
                    }
                    finally
                    {
                        PostPropertySet("ProductName", value);
                    }
                }
            }
        }

        public String Version
        {
            get { return MyDHO.Version; }
            set
            {
                if (!Equals(Version, value))
                {
                    PrePropertySet("Version", Version, value);
                    try
                    {
                        MyDHO.Version = value;
                    }
                    finally
                    {
                        PostPropertySet("Version", value);
                    }
                }
            }
        }

        public String Publisher
        {
            get { return MyDHO.Publisher; }
            set
            {
                if (!Equals(Publisher, value))
                {
                    PrePropertySet("Publisher", Publisher, value);
                    try
                    {
                        MyDHO.Publisher = value;
                    }
                    finally
                    {
                        PostPropertySet("Publisher", value);
                    }
                }
            }
        }

        public String SigningAuthority
        {
            get { return MyDHO.SigningAuthority; }
            set
            {
                if (!Equals(SigningAuthority, value))
                {
                    PrePropertySet("SigningAuthority", SigningAuthority, value);
                    try
                    {
                        MyDHO.SigningAuthority = value;
                    }
                    finally
                    {
                        PostPropertySet("SigningAuthority", value);
                    }
                }
            }
        }

        public String CertificateHash
        {
            get { return MyDHO.CertificateHash; }
            set
            {
                if (!Equals(CertificateHash, value))
                {
                    PrePropertySet("CertificateHash", CertificateHash, value);
                    try
                    {
                        MyDHO.CertificateHash = value;
                    }
                    finally
                    {
                        PostPropertySet("CertificateHash", value);
                    }
                }
            }
        }

        public String ApplicationChecksum
        {
            get { return MyDHO.ApplicationChecksum; }
            set
            {
                if (!Equals(ApplicationChecksum, value))
                {
                    PrePropertySet("ApplicationChecksum", ApplicationChecksum, value);
                    try
                    {
                        MyDHO.ApplicationChecksum = value;
                    }
                    finally
                    {
                        PostPropertySet("ApplicationChecksum", value);
                    }
                }
            }
        }

        public String SupplementalDescription
        {
            get { return MyDHO.SupplementalDescription; }
            set
            {
                if (!Equals(SupplementalDescription, value))
                {
                    PrePropertySet("SupplementalDescription", SupplementalDescription, value);
                    try
                    {
                        MyDHO.SupplementalDescription = value;
                    }
                    finally
                    {
                        PostPropertySet("SupplementalDescription", value);
                    }
                }
            }
        }

        public String SupplementalChecksum
        {
            get { return MyDHO.SupplementalChecksum; }
            set
            {
                if (!Equals(SupplementalChecksum, value))
                {
                    PrePropertySet("SupplementalChecksum", SupplementalChecksum, value);
                    try
                    {
                        MyDHO.SupplementalChecksum = value;
                    }
                    finally
                    {
                        PostPropertySet("SupplementalChecksum", value);
                    }
                }
            }
        }

        public AuthorizationResult Access
        {
            get { return MyDHO.Access; }
            set
            {
                if (!Equals(Access, value))
                {
                    PrePropertySet("Access", Access, value);
                    try
                    {
                        MyDHO.Access = value;
                    }
                    finally
                    {
                        PostPropertySet("Access", value);
                    }
                }
            }
        }

        public Int32 DEKId
        {
            get { return MyDHO.DEKId; }
            set
            {
                if (!Equals(DEKId, value))
                {
                    PrePropertySet("DEKId", DEKId, value);
                    try
                    {
                        MyDHO.DEKId = value;
                    }
                    finally
                    {
                        PostPropertySet("DEKId", value);
                    }
                }
            }
        }

        public String ValidationCheck
        {
            get { return MyDHO.ValidationCheck; }
            set
            {
                if (!Equals(ValidationCheck, value))
                {
                    PrePropertySet("ValidationCheck", ValidationCheck, value);
                    try
                    {
                        MyDHO.ValidationCheck = value;
                    }
                    finally
                    {
                        PostPropertySet("ValidationCheck", value);
                    }
                }
            }
        }

        public String UserName
        {
            get { return MyDHO.UserName; }
            set
            {
                if (!Equals(UserName, value))
                {
                    PrePropertySet("UserName", UserName, value);
                    try
                    {
                        MyDHO.UserName = value;
                    }
                    finally
                    {
                        PostPropertySet("UserName", value);
                    }
                }
            }
        }

        /// <summary>
        /// The key that identifies the program: a hash of the nine fields that describe it (access,
        /// user and validation fields are not part of it), so the same program always finds its
        /// record and a changed program (new version, signer or checksum) does not.
        /// </summary>
        public string ComputeChecksumKey()
        {
            string identity = string.Join("|", new string[] { Name, ProductName, Version, Publisher, SigningAuthority,
                CertificateHash, ApplicationChecksum, SupplementalDescription, SupplementalChecksum });
            using (SHA1 sha = SHA1.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(identity)));
            }
        }

        /// <summary>Loads the record of the given checksum key.</summary>
        public void Load(String checksumKey)
        {
            base.Load(new KeyInfo<String>(checksumKey));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAPIApplicationAccessExist(String checksumKey)
        {
            return DoesEntityExist(new KeyInfo<String>(checksumKey), APIApplicationAccessDLO.Instance);
        }

        /// <summary>
        /// The newest record of a signed program with this name, product, certificate, publisher and
        /// signer (any version): a later build of a program the company already admitted. Null when
        /// the program is not signed or has no record.
        /// </summary>
        public static APIApplicationAccess GetMostRecentSignedAPIApplicationAccessRecord(string name, string productName,
            string certificateHash, string publisher, string signingAuthority)
        {
            if (string.IsNullOrEmpty(signingAuthority) || string.IsNullOrEmpty(certificateHash))
            {
                return null;
            }
            APIApplicationAccessDLO dlo = APIApplicationAccessDLO.Instance;
            int recordNumber = 0;
            using (DbOperationContext operation = dlo.GetDbOperationContext(true))
            using (IDbCommand command = operation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} = ? AND {3} = ? AND {4} = ? AND {5} = ? AND {6} = ? ORDER BY {0} DESC",
                    dlo.ColumnNameFromProperty("RecordNumber"), dlo.TableName, dlo.ColumnNameFromProperty("Name"),
                    dlo.ColumnNameFromProperty("ProductName"), dlo.ColumnNameFromProperty("CertificateHash"),
                    dlo.ColumnNameFromProperty("Publisher"), dlo.ColumnNameFromProperty("SigningAuthority"));
                foreach (string value in new string[] { name, productName, certificateHash, publisher, signingAuthority })
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.DbType = DbType.String;
                    parameter.Value = (object)value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                object found = command.ExecuteScalar();
                if (found != null && found != DBNull.Value)
                {
                    recordNumber = Convert.ToInt32(found);
                }
            }
            if (recordNumber == 0)
            {
                return null;
            }
            return new APIApplicationAccess(new KeyInfo<Int32>(recordNumber));
        }
    }
}
