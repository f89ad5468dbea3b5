/*
 * A video described only by its Title string.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Video
    {
        [DataMember]
        public string Title { get; set; }
    }
}
