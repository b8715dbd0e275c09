using System;
using System.Diagnostics;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	///<summary>Data Hold Object for the LSFinancialReport database table.</summary>
    [Serializable]
    public class FinancialReportDHO : ZenvatoDHO

    {
		// PRIVATE MEMBERS


        UInt16 m_fileIndex;
        /// <summary>
        /// Null until the getter first runs, and a two-byte array after that.
        /// </summary>
        byte[] m_itemInfo;
        Int16 m_itemType;
        Int16 m_reportNumber;



		// PUBLIC METHODS

        /// <summary>
        /// Constructor.
        /// </summary>
        public FinancialReportDHO()
        {

        }






        /// <summary>
        /// Get the primary key for this class. FinancialReport has one key value field.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // A fresh key is built on each call from ReportNumber, so changing ReportNumber
                // changes the identity that is used for updates.
                return new KeyInfo<Int16>(ReportNumber);
            }
        }



        /// <summary>
        /// Get / Set the value of FileIndex. Type : UInt16.
        /// </summary>
        /// <value>
        ///  <span class="caption">Remarks:</span>
        ///  This is an area for scratch, temporary work space.  This field is intended to
        ///  be referenced for in-memory work, but not for database IO.  It tracks an in-memory reference to
        ///  the appropriate file/table in the FINANCIAL software.
        /// </value>
        public UInt16 FileIndex
        {
            [DebuggerStepThrough]
            get
            {
                return m_fileIndex;
            }
            [DebuggerStepThrough]
            set
            {
                m_fileIndex = value;
            }
        }

        /// <summary>
        /// Get / Set the value of ItemInfo. Type : byte[]. Length : 2.
        /// </summary>
        /// <remarks>
        ///  This array is used to track the first byte of each item (table) in the AcctRef
        ///  file, allowing the database and/or operating systems to switch between the different
        ///  tables (items) in the AcctRef file as needed to find different report documents in the
        ///  file.  There is no known purpose for the second byte in this array.<BR/><BR/>
        ///
        /// Reports are saved in the AcctRef files/tables (items) as documents.
        ///
        /// Reports are saved <B>by default</B> in the AcctRef.001 file. Note that the exact
        /// item may vary from company to company if the AcctRef file has
        /// been split across different files.
        /// </remarks>
        public byte[] ItemInfo
        {
            get
            {
                // A null value is never returned. Reading replaces null with a zeroed two-byte
                // array, and assigning null only lasts until the next read.
                if(m_itemInfo == null) //If it is null we make it length 2
                {
                     m_itemInfo = new byte[2];
                }
                return m_itemInfo;
            }
            [DebuggerStepThrough]
            set
            {
                m_itemInfo = value;
            }
        }

        /// <summary>
        /// Get / Set the value of ItemType. Type : Int16.
        /// </summary>
        /// <value>
        ///  <span class="caption">Remarks:</span>
        ///  This is an area for scratch, temporary work space.  This field is intended to
        ///  be referenced for in-memory work, but not for database IO.  It tracks a reference to
        ///  the appropriate table (item) in the AcctRef file, specifically the document number (item
        ///  number) within the table/item.
        /// </value>
        public Int16 ItemType
        {
            [DebuggerStepThrough]
            get
            {
                return m_itemType;
            }
            [DebuggerStepThrough]
            set
            {
                m_itemType = value;
            }
        }

        /// <summary>
        /// Get / Set the value of ReportNumber. Type : Int16.
        /// </summary>
        /// <value>
        ///  <span class="caption">Remarks:</span>
        ///  The first report has Record Number 1, the next Record Number 2, etc.
        /// </value>
        public Int16 ReportNumber
        {
            [DebuggerStepThrough]
            get
            {
                return m_reportNumber;
            }
            [DebuggerStepThrough]
            set
            {
                m_reportNumber = value;
            }
        }



        /// <summary>
        /// This method returns the group number for this property.
        /// </summary>
        /// <param name="propertyName">Name of property that we want the group for.</param>
        public override int GetGroupNumber(string propertyName)
        {
            // Every stored property is in group 0, so loading that group loads the whole record.
            switch (propertyName)
            {
                case "FileIndex":
                case "ItemInfo":
                case "ItemType":
                case "ReportNumber":
                    return 0; //"Records"

            }
            // Names not listed get -1, which IsPropertyLoaded hands to the base class.
            return -1;
        }

        /// <summary>
        /// This method determines whether or not the property has been loaded
        /// </summary>
        /// <param name="propertyName">The property being checked</param>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNum = GetGroupNumber(propertyName);
            if (groupNum >= 0)
            {
                return HasGroupBeenLoaded(groupNum);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName); //no group number so we use base behavior (i.e. return false)
            }
        }

        ///<summary>
        ///Makes a shallow copy of this DHO.
        ///</summary>
        ///<returns>
        ///A shallow copy of this DHO.
        ///</returns>
        public override object Clone()
        {
            FinancialReportDHO newDHO = base.Clone() as FinancialReportDHO;
            if (m_itemInfo != null)
            {
                // The byte array is copied so that the clone and the original do not share
                // ItemInfo contents. All other fields stay shallow.
                newDHO.m_itemInfo = m_itemInfo.Clone() as byte[];
            }

            return newDHO;
        }
	}
}
