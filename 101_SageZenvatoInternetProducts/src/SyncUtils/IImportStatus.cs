/*
 * Declares the import status COM contract and its IDispatch event sink. Callers can request a
 * status report or fetch the shared importer. Scripting clients receive completion counts,
 * progress and collision keys as events numbered 3 to 5.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{

    [Guid("12CFE4AD-6544-4D3F-8A8C-50318E675A3B")]
    public interface IImportStatus
    {
        [DispId(1)]
        void TriggerStatusUpdate();

        [DispId(2)]
        txPAWImp getImporter();
    }

    [Guid("4B9A4EDE-3DCE-406C-B4E4-7905DCA93B0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImportStatus_Events
    {
        [DispId(3)]
        void ImportComplete(
            int nProcessed,
            int nErrored);

        [DispId(4)]
        void UpdateStatus(
            int percentage,
            string CurrentService,
            string sCurrentElementType);

        [DispId(5)]
        void ProcessCollision(string sKey);
    }
}
