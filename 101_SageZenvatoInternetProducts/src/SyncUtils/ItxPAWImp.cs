/*
 * Declares the importer's COM contract and the enums it uses. Callers can ask whether an import or
 * collision is in progress, and start an import from key-list XML with optional collision preview.
 * They can also answer a collision with a CollisionAction, or stop processing normally or
 * silently.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    public enum CollisionAction
    {
        eNone,
        eImport,
        eMoveToProcessed
    }

    /// <summary>
    /// Values are fixed explicitly from 1 to 6, so reordering members does not change the numbers
    /// callers pass.
    /// </summary>
    public enum StreamID
    {
        eInbox = 1,
        ePending = 2,
        eProcessed = 3,
        eNewTransactions = 4,
        eProcessedInternal = 5,
        eTransforms = 6
    }

    [Guid("7FDE6CBE-C15D-4D62-8E83-50DE038ED2BA")]
    public interface ItxPAWImp
    {
        [DispId(1)]
        bool isImporting();

        [DispId(2)]
        void CompleteCollisionProcessing(CollisionAction eAction);

        [DispId(3)]
        bool isProcessingCollision();

        [DispId(4)]
        void StopProcessing();

        [DispId(5)]
        void ImportElementsByKeyListEx(StreamID eSrcStream, string sKeyListXml, bool bCollisionPreview);

        [DispId(6)]
        void SilentStopProcessing();
    }
}
