/*
 * Serializable pair of a query string and the navigation level it was recorded at.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class NavigateSessionItem
    {
        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public int Level { get; set; }
    }
}
