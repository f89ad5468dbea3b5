/*
 * Stored model with a serialized Link; GetLink returns that Link instead of Data's empty string.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class CommonEntity : Data
    {
        [DataMember]
        public string Link { get; set; }

        public override string GetLink()
        {
            return Link;
        }
    }
}
