/*
 * One entry of a user's suggestion list: the movie link and whether it was suggested.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class MoviesToSuggestItem
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public bool Suggested { get; set; }
    }
}
