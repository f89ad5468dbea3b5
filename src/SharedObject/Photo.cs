/*
 * One picture of a film, held as its Image string.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Photo
    {
        [DataMember]
        public string Image { get; set; }
    }
}
