/*
 * Defines the exceptions the key management code raises, all rooted at KMSException so a single
 * catch can take any of them. Every constructor is internal, so code outside this assembly can
 * catch and inspect these types but cannot create them. The subtypes are grouped by kind of
 * failure. KMSKeyVaultIOException covers storage access for both the XML file and SQL stores,
 * KMSDataException covers stored data that is invalid or absent, and KMSIDNotFoundException
 * carries the numeric ID that could not be found. Most types only pass a message and inner
 * exception to their base.
 */
using System;

namespace Sage.Framework.KMS
{
    /// <summary>
    /// Exception thrown by KeyProvider
    /// </summary>
    public class KMSException : ApplicationException
    {
        #region Internal Constructors

        /// <summary>
        /// Parameterless form leaves Message and InnerException at the ApplicationException
        /// defaults.
        /// </summary>
        internal KMSException()
        {
        }

        internal KMSException(string msg, Exception ex) : base(msg, ex)
        {
        }

        #endregion
    }

    #region Derived From KMSException

    #region KeyVault Access

    /// <summary>
    /// Base for failures reaching a key vault; catching it also catches every IO subtype below, for
    /// the XML file and SQL alike.
    /// </summary>
    public class KMSKeyVaultException : KMSException
    {
        internal KMSKeyVaultException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    public class KMSKeyVaultIOException : KMSKeyVaultException
    {
        internal KMSKeyVaultIOException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    /// <summary>
    /// Base for stored data that is invalid or absent, including the ID-not-found family and the
    /// XML, SQL and MemVault data errors.
    /// </summary>
    public class KMSDataException : KMSException
    {
        internal KMSDataException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    /// <summary>
    /// Base for master key errors; KMSMKeyNotSupportedException derives from it.
    /// </summary>
    public class KMSMKeyException : KMSException
    {
        internal KMSMKeyException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    /// <summary>
    /// The client is trying to do something with the Master Key that is not supported 
    /// by the framework
    /// </summary>
    public sealed class KMSMKeyNotSupportedException : KMSMKeyException
    {
        internal KMSMKeyNotSupportedException(string msg, Exception ex)
            : base(msg, ex)
        {
        }
    }

    public class KMSIDNotFoundException : KMSDataException
    {
        private int m_problemID = 0;

        /// <summary>
        /// Builds its own message from the ID and passes no inner exception; for problemID 42 the
        /// message is "Problem Key ID : 42".
        /// </summary>
        internal KMSIDNotFoundException(int problemID)
            : base("Problem Key ID : " + Convert.ToString(problemID), null)
        {
            this.m_problemID = problemID;
        }

        public int ProblemID
        {
            get
            {
                return this.m_problemID;
            }
        }
    }

    /// <summary>
    /// This and the three sealed types after it add nothing but a distinct type, so callers can
    /// tell a missing key, master key, category or current DEK apart, or catch
    /// KMSIDNotFoundException for all of them.
    /// </summary>
    public sealed class KMSKeyNotFoundException : KMSIDNotFoundException
    {
        internal KMSKeyNotFoundException(int keyID)
            : base(keyID)
        {
        }
    }

    public sealed class KMSMasterKeyNotFoundException : KMSIDNotFoundException
    {
        internal KMSMasterKeyNotFoundException(int keyID)
            : base(keyID)
        {
        }
    }

    public sealed class KMSCategoryNotFoundException : KMSIDNotFoundException
    {
        internal KMSCategoryNotFoundException(int categoryID)
            : base(categoryID)
        {
        }
    }

    public sealed class KMSCurrentDEKNotFoundException : KMSIDNotFoundException
    {
        internal KMSCurrentDEKNotFoundException(int keyID)
            : base(keyID)
        {
        }
    }

    public sealed class KMSParentKeyNotFoundException : KMSIDNotFoundException
    {
        private int m_currentKeyID = 0;

        /// <summary>
        /// ProblemID holds the parent ID that was not found, while CurrentKeyID holds the key whose
        /// parent lookup failed.
        /// </summary>
        internal KMSParentKeyNotFoundException(int parentKeyID, int currentKeyID)
            : base(parentKeyID)
        {
            this.m_currentKeyID = currentKeyID;
        }

        public int CurrentKeyID
        {
            get
            {
                return this.m_currentKeyID;
            }
        }
    }

    #endregion

    #region EncryptionDecryption

    public sealed class KMSPassPhraseException : KMSException
    {
        internal KMSPassPhraseException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    public sealed class KMSCryptographicException : KMSException
    {
        internal KMSCryptographicException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    #endregion

    #region MemVault

    public sealed class KMSMemVaultDataException : KMSDataException
    {
        internal KMSMemVaultDataException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    #endregion

    #region XML File

    /// <summary>
    /// Sits under the vault IO branch, unlike KMSXmlFileDataException, which sits under
    /// KMSDataException; a catch on KMSKeyVaultIOException sees file access errors but not
    /// malformed content.
    /// </summary>
    public sealed class KMSXmlFileIOException : KMSKeyVaultIOException
    {
        internal KMSXmlFileIOException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    public sealed class KMSXmlFileDataException : KMSDataException
    {
        internal KMSXmlFileDataException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    #endregion

    #region Sql Data Source

    /// <summary>
    /// Not sealed, so KMSSQLFieldNotFoundException can derive from it; KeyVaultSQL wraps every
    /// DbException it catches as this type.
    /// </summary>
    public class KMSSqlIOException : KMSKeyVaultIOException
    {
        internal KMSSqlIOException(string msg, Exception ex) : base(msg, ex)
        {
        }
    }

    public sealed class KMSSQLFieldNotFoundException : KMSSqlIOException
    {
        /// <summary>
        /// Message is built from the column name; for "KeyID" it reads "Field not found : KeyID".
        /// </summary>
        internal KMSSQLFieldNotFoundException(string fieldName, Exception ex)
            : base("Field not found : " + fieldName, ex)
        {
        }
    }

    public sealed class KMSSqlDataException : KMSDataException
    {
        internal KMSSqlDataException(string msg, Exception ex)
            : base(msg, ex)
        {
        }
    }

    #endregion

    #endregion
}
