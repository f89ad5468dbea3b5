/*
 * Serializable data contract holding a user's email address, plus flags for whether it is
 * activated and whether it was sent.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class EmailEntity
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool EmailIsActivated { get; set; }

        [DataMember]
        public bool EmailIsSent { get; set; }
    }
}
