/*
 * Data-contract types for people a user likes: an entry carrying a degree and a pattern string,
 * and a container listing such entries alongside the inherited update date and last asked element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;
using MoreLinq;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class PersonLiked : PersonBase, IAddableToUserElements
    {
        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public string Pattern { get; set; }
    }

    [DataContract]
    public class PersonsSystemLiked : ElementsSystemLikedBase
    {
        public PersonsSystemLiked()
        {
            Elements = new List<PersonLiked>();
        }

        [DataMember]
        public List<PersonLiked> Elements { get; set; }
    }
}
