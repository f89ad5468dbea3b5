/*
 * Serializable record of one room a user has looked at, counting consultations and marking whether
 * the user favors it.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class FavoriteProjectionRoom
    {
        [DataMember]
        public bool IsFavorite { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long ConsultedCount { get; set; }
    }
}
