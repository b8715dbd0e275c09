/*
 * Holds the status of one company's queued smart-posting request as a serializable data-holder
 * object keyed by its record number. The company ID is created on first read when unset. Every
 * property declared here except Key belongs to load group 0, so IsPropertyLoaded answers those
 * names from that group's load state and passes any other name to the base class. Cloning relies
 * on base.Clone alone, since every field is a value type or a string.
 */
using Sage.Zenvato.DataTypes;
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Set of information describing the status of a company's smart posting request
    /// </summary>
    [Serializable]
    public class SmartPostingStatusDHO : ZenvatoDHO
    {
        /// <summary>
        /// All fields start at their defaults, and the two strings start empty rather than null.
        /// </summary>
        private Int32 m_recordNumber;
        private Guid m_companyID;
        private UInt32 m_folderCreationTime;
        private string m_companyPath = string.Empty;
        private string m_status = string.Empty;
        private UInt32 m_lastScanTime;
        private UInt32 m_insertTime;
        private UInt32 m_errorCount;
        private UInt32 m_errorJournal;
        private UInt32 m_countToPost;
        private UInt32 m_countPosted;
        private UInt32 m_lastUpdateCounter;

        public SmartPostingStatusDHO()
        {
        }

        /// <summary>
        /// Key property.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // A new key is built from RecordNumber on each read, so it follows the current
                // record number, which is 0 until set.
                return new KeyInfo<Int32>(RecordNumber);
            }
        }

        /// <summary>
        /// Record Number in Smart Post Queue
        /// </summary>
        public Int32 RecordNumber
        {
            [DebuggerStepThrough]
            get { return m_recordNumber; }
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
        }

        /// <summary>
        /// Id of the company.
        /// </summary>
        public Guid CompanyID
        {
            get
            {
                // Guid.Empty is replaced by a fresh random Guid on read, so this getter never
                // returns Guid.Empty. A fresh object gets its ID the first time it is read, and
                // setting Guid.Empty makes the next read generate another.
                if (m_companyID == Guid.Empty)
                {
                    m_companyID = Guid.NewGuid();
                }
                return m_companyID;
            }
            [DebuggerStepThrough]
            set { m_companyID = value; }
        }

        /// <summary>
        /// The time of the request
        /// </summary>
        public UInt32 FolderCreationTime
        {
            [DebuggerStepThrough]
            get { return m_folderCreationTime; }
            [DebuggerStepThrough]
            set { m_folderCreationTime = value; }
        }

        /// <summary>
        /// The request path 
        /// </summary>
        public string CompanyPath
        {
            [DebuggerStepThrough]
            get { return m_companyPath; }
            [DebuggerStepThrough]
            set { m_companyPath = value; }
        }

        /// <summary>
        /// The request status
        /// </summary>
        public string Status
        {
            [DebuggerStepThrough]
            get { return m_status; }
            [DebuggerStepThrough]
            set { m_status = value; }
        }

        /// <summary>
        /// Last time of scan
        /// </summary>
        public UInt32 LastScanTime
        {
            [DebuggerStepThrough]
            get { return m_lastScanTime; }
            [DebuggerStepThrough]
            set { m_lastScanTime = value; }
        }

        /// <summary>
        /// Time of insert
        /// </summary>
        public UInt32 InsertTime
        {
            [DebuggerStepThrough]
            get { return m_insertTime; }
            [DebuggerStepThrough]
            set { m_insertTime = value; }
        }
        /// <summary>
        /// count of errors
        /// </summary>
        public UInt32 ErrorCount
        {
            [DebuggerStepThrough]
            get { return m_errorCount; }
            [DebuggerStepThrough]
            set { m_errorCount = value; }
        }
        /// <summary>
        /// last journal
        /// </summary>
        public UInt32 ErrorJournal
        {
            [DebuggerStepThrough]
            get { return m_errorJournal; }
            [DebuggerStepThrough]
            set { m_errorJournal = value; }
        }
        /// <summary>
        /// count to post
        /// </summary>
        public UInt32 CountToPost
        {
            [DebuggerStepThrough]
            get { return m_countToPost; }
            [DebuggerStepThrough]
            set { m_countToPost = value; }
        }
        /// <summary>
        /// count after post
        /// </summary>
        public UInt32 CountPosted
        {
            [DebuggerStepThrough]
            get { return m_countPosted; }
            [DebuggerStepThrough]
            set { m_countPosted = value; }
        }

        /// <summary>
        /// last update
        /// </summary>
        public UInt32 LastUpdateCounter
        {
            [DebuggerStepThrough]
            get { return m_lastUpdateCounter; }
            [DebuggerStepThrough]
            set { m_lastUpdateCounter = value; }
        }

        /// <summary>
        /// Get the DHO group number from the name of its property.
        /// </summary>
        /// <param name="propertyName"></param>
        public override int GetGroupNumber(string propertyName)
        {
            // Names are matched exactly and case-sensitively. All twelve properties declared here
            // share group 0, while any other name, Key included, gets -1. A renamed property must
            // be renamed here too, or it falls through to the base check.
            switch (propertyName)
            {
                case "LastUpdateCounter":
                case "FolderCreationTime":
                case "CompanyID":
                case "CompanyPath":
                case "Status":
                case "RecordNumber":
                case "InsertTime":
                case "LastScanTime":
                case "ErrorCount":
                case "ErrorJournal":
                case "CountToPost":
                case "CountPosted":
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Check if the properties in the DHO group have been loaded.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // A name in a known group is answered from that group's load state. A result of -1
            // means the name is not handled here and the base class decides.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        #region Cloning

        public override object Clone()
        {
            // The cast throws if base.Clone returns anything other than this type. No field here
            // holds a mutable reference, so nothing is copied separately.
            SmartPostingStatusDHO cpy = (SmartPostingStatusDHO)base.Clone();

            return cpy;
        }

        #endregion Cloning
    }
}
