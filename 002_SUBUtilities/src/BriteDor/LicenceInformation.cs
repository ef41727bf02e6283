/*
 * Serializable pair of a consumer ID and a consumer name.
 */
using System;

namespace BriteDor
{
    [Serializable]
    public struct LicenceInformation
    {
        public string Consumer_ID;
        public string Consumer_Name;
    }
}
