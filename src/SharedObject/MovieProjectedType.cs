/*
 * Data contract enum of four listing kinds, with None last, so the zero default is ThisWeek.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum MovieProjectedType
    {
        [EnumMember]
        ThisWeek,

        [EnumMember]
        AlwaysProjected,

        [EnumMember]
        MostConsulted,

        [EnumMember]
        None
    }
}
