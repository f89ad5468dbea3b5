/*
 * Data contract enum for the state stored with each propagated item or booking. New is the zero
 * value, so unset states read as New.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    [DataContract]
    public enum UserPropagatedItemState
    {
        [EnumMember]
        New,
        [EnumMember]
        Seen,
        [EnumMember]
        Done,
        [EnumMember]
        Confirmed,
        [EnumMember]
        Seance,
        [EnumMember]
        Seances,
        [EnumMember]
        All
    }
}
