using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Date is compared with the local clock to decide whether the location is under 30 minutes
    /// old.
    /// </summary>
    [DataContract]
    [Serializable]
    public class UserLocation
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Location Location { get; set; }
    }
}
