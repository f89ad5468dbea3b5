/*
 * Links a liked role name to the person who plays it. Actor has no DataMember and simply returns
 * Person for the actor interface.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class RoleLiked : ElementBaseLiked, IRoleLiked, IActorLiked
    {
        public Actor Actor
        {
            get
            {
                return Person;
            }
        }

        [DataMember]
        public Actor Person { get; set; }

        [DataMember]
        public string Role { get; set; }
    }
}
