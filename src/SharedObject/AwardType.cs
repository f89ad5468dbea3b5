/*
 * Two-value data contract enum whose lower-case member names are serialized exactly as written.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum AwardType
    {
        [EnumMember]
        appointed,

        [EnumMember]
        won
    }
}
