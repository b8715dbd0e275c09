/*
 * Supplies the mapping between local contact members and the service's contact JSON through two
 * lazily created resolvers, one for download and one for upload. GetInstance picks between them by
 * direction. Each instance builds its dictionary on the first read of ContractMapping and returns
 * that same object afterwards. The two directions share every entry except CompanyName, whose JSON
 * name differs. CustomerContractResolver reuses these instances for its main contact person, so
 * changes here also change customer mapping.
 */
namespace Sage.Zenvato.BelviVan.DataMapping
{
    #region Using Directives

    using System.Collections.Generic;
    using Sage.Zenvato.Common.JsonSerialization;

    #endregion

    public class ContactContractResolver : BelviVanContractResolver
    {
        #region Attributes
        private static ContactContractResolver s_uploadInstance;
        private static ContactContractResolver s_downloadInstance;

        private Dictionary<string, JsonField> m_contractMapping;
        #endregion

        #region Properties
        /// <summary>
        /// Created with forDownload true on first access and kept for the process; later reads
        /// return the same resolver and therefore the same cached dictionary.
        /// </summary>
        public static ContactContractResolver DownloadInstance
        {
            get
            {
                if (s_downloadInstance == null)
                {
                    s_downloadInstance = new ContactContractResolver(true);
                }

                return s_downloadInstance;
            }
        }

        public static ContactContractResolver UploadInstance
        {
            get
            {
                if (s_uploadInstance == null)
                {
                    s_uploadInstance = new ContactContractResolver(false);
                }

                return s_uploadInstance;
            }
        }

        /// <summary>
        /// Lets callers that carry a direction flag get the matching singleton without naming the
        /// property themselves.
        /// </summary>
        public static ContactContractResolver GetInstance(bool forDownload)
        {
            if (forDownload)
            {
                return DownloadInstance;
            }
            else
            {
                return UploadInstance;
            }
        }

        public override Dictionary<string, JsonField> ContractMapping
        {
            get
            {
                if (m_contractMapping == null)
                {
                    m_contractMapping = new Dictionary<string, JsonField>
                                            {
                                                // Save local values over JSON + S1 uses differet contact fields
                                                { "Email", "email"},
                                                { "PhoneNumber1", "telephone" },
                                                { "PhoneNumber2", "mobile" },
                                                { "FaxNumber", "fax" },
                                                { "IsPrimaryContact", "is_main_contact" },
                                                { "Name", "name" },
                                                { "Title", "job_title" },
                                            };

                    // ForDownload belongs to the base class, to which the constructor hands its
                    // flag. Download reads the dotted name address_type.id, while upload writes
                    // the flat address_type_id.
                    if (ForDownload)
                    {
                        m_contractMapping.Add("CompanyName", "address_type.id");
                    }
                    else
                    {
                        m_contractMapping.Add("CompanyName", "address_type_id");
                    }
                }

                return m_contractMapping;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Protected, so outside code gets instances only through the two static properties or
        /// GetInstance.
        /// </summary>
        protected ContactContractResolver(bool forDownload)
            : base(forDownload)
        {
        }

        #endregion

    }
}
