/*
 * An opinion on a movie; None is the default 0, followed by Excellent, JustGood and Bad.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    [DataContract]
    public enum MovieOpinionEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Excellent,
        [EnumMember]
        JustGood,
        [EnumMember]
        Bad
    }
}
