/*
 * Declares the transaction store's COM contract and the TransformID numbers used to fetch
 * transforms. Elements live in streams named by StreamID and are addressed by key strings or
 * key-list XML. The interface moves, deletes and reads them, merges whole streams and counts
 * leaves or keys. It also returns preview XML and display names for a TxSourceElement.
 */
using System;
using System.Runtime.InteropServices;
using Interop.PTWeb;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    /// <summary>
    /// Numbered explicitly from 1 to 24 with no gaps. GetTransform takes one of these values.
    /// </summary>
    public enum TransformID
    {
        eInboxTrx = 1,
        ePendingTrx = 2,
        eProcessedTrx = 3,
        eTransactionListTrx = 4,
        ePreviewTrx = 5,
        eGroupingTypeTrx = 6,
        eClientCRCTrx = 7,
        eExtractKeysTrx = 8,
        eTrnCenterKeyTransform = 9,
        eUpdateCompanyPrenoteToSent = 10,
        eUpdateEmployeeToSent = 11,
        eUpdatePaycheckToSent = 12,
        eACH2PAWFee = 13,
        eACH2PAWPrenote = 14,
        ePAW2ACHPrenote = 15,
        ePAW2ACHPaycheck = 16,
        ePPS2PAWGeneralJournal = 17,
        ePAW2PPSAccount = 18,
        ePAW2PPSJob = 19,
        ePAW2PPSEmployee = 20,
        eACHUpdateServerStatusToSent = 21,
        ePAW2PPSPhase = 22,
        ePAW2PPSCostCode = 23,
        ePPS2PAWFee = 24
    }

    [Guid("0A6B14A8-FEAD-4C88-92DB-3B6957F5BA08")]
    public interface ItxStoreAdapter
    {
        /// <summary>
        /// The single-key counterpart of MoveElementsByKeyList, with an added status string.
        /// </summary>
        [DispId(1)]
        void MoveElementByKeyEx(StreamID eSrcStream, StreamID eDstStream, string sKey, string sStatus);

        [DispId(2)]
        string GetElementByKey(StreamID WhichCol, string sXmlKey);

        [DispId(3)]
        string GetTransform(TransformID eTrxID);

        [DispId(4)]
        TxSourceElement GetRootElement(StreamID WhichCol);

        [DispId(5)]
        int CountLeaves(TxSourceElement oData);

        [DispId(6)]
        void DeleteElementsByKeyList(StreamID eSrcStream, string sKeyListXml);

        [DispId(7)]
        void MoveElementsByKeyList(StreamID eSrcStream, StreamID eDstStream, string sKeyListXml);

        /// <summary>
        /// Returns the element as a TxSourceElement, while GetElementByKey returns it as a string.
        /// </summary>
        [DispId(8)]
        TxSourceElement GetTxElementByKey(StreamID WhichCol, string sXmlKey);

        [DispId(9)]
        string GetXMLForPreview(TxSourceElement oCurrentData);

        [DispId(10)]
        string GetDocTypeDisplayName(TxSourceElement oCurrent);

        [DispId(11)]
        void DrillToElementByKey(string sPrimaryKey);

        /// <summary>
        /// Works on whole streams rather than keys.
        /// </summary>
        [DispId(12)]
        void MergeStreams(StreamID eSrcStream, StreamID eDstStream);

        [DispId(13)]
        int CountKeys(string sKeys);
    }
}
