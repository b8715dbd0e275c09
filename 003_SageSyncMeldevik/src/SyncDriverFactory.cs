/*
 * Hands callers an ISyncDriver, building a new SyncDriver on each call.
 */
using Sage.Sync.Meldevik.Implementations;
using Sage.Sync.Meldevik.Interfaces;

namespace Sage.Sync.Meldevik
{
    public static class SyncDriverFactory
    {
        public static ISyncDriver Create()
        {
            return new SyncDriver();
        }
    }
}
