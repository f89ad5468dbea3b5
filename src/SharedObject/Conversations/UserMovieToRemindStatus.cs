/*
 * Seven data-contract statuses of a movie to remind; ReadyToActivate is the default 0, and the
 * values follow declaration order up to Closed.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum UserMovieToRemindStatus
    {
        [EnumMember]
        ReadyToActivate,
        [EnumMember]
        Activated,
        [EnumMember]
        ReadyToRemind,
        [EnumMember]
        Suggested,
        [EnumMember]
        Wacthing,
        [EnumMember]
        Wacthed,
        [EnumMember]
        Closed
    }
}
