/*
 * Flags enum with values 1 and 2, which can combine into 3. No member has the value zero.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract, Flags]
    public enum FilmStatus
    {
        [EnumMember]
        InProduction = 1,

        [EnumMember]
        ProductionCompleted = 2,
    }
}
