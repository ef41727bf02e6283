/*
 * Serializable value type pairing an id hash with read and sync timestamps.
 */
using System;

namespace SyraRen
{
    [Serializable]
    public struct SyncInformation
    {
        public string idHash;
        public DateTime lastReadTime;
        public DateTime lastSyncTime;
    }
}
