/*
 * A stored trailer with Data's Id, its Video and a Date; the Video may be null.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Trailer : Data
    {
        [DataMember]
        public Video Video { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
