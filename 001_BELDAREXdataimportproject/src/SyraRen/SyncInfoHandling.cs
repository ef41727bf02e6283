using System;
using System.IO;
using System.Xml.Serialization;

namespace SyraRen
{
    /// <summary>
    /// Creates, loads and saves the synchronisation information of a configuration.
    /// </summary>
    class SyncInfoHandling
    {
        /// <summary>
        /// Filled only by loadSyncDataFromFile. The generate and set methods write into it, and
        /// saveSyncDataInFile serializes it as XML.
        /// </summary>
        private SyncInformation syncInformation;

        /// <summary>
        /// Gives the configuration a new ID, the hash of its file name and the moment of the generation.
        /// </summary>
        public void generateNewID(string configurationName)
        {
            BriteDor.Hash hash = new BriteDor.Hash();
            // The current time in round-trip format ("o") is hashed together with the name, so two
            // calls for the same configuration name give different IDs.
            syncInformation.idHash = hash.getHashValue(configurationName + DateTime.Now.ToString("o"), BriteDor.Hash.HashType.SHA256, false);
        }

        public void setLastReadTime(DateTime lastReadTime)
        {
            syncInformation.lastReadTime = lastReadTime;
        }

        public void setLastSyncTime(DateTime lastSyncTime)
        {
            syncInformation.lastSyncTime = lastSyncTime;
        }

        public void saveSyncDataInFile(string filename)
        {
            // A new StreamWriter on an existing path replaces the file's contents.
            using (StreamWriter writer = new StreamWriter(filename))
            {
                new XmlSerializer(typeof(SyncInformation)).Serialize(writer, syncInformation);
            }
        }

        public void loadSyncDataFromFile(string filename)
        {
            using (StreamReader reader = new StreamReader(filename))
            {
                // The whole object is replaced by what the XML holds, so values set before loading
                // are lost.
                syncInformation = (SyncInformation)new XmlSerializer(typeof(SyncInformation)).Deserialize(reader);
            }
        }

        public SyncInformation getSyncroniseInformation()
        {
            return syncInformation;
        }
    }
}
