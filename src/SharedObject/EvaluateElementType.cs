/*
 * Data contract enum of nine evaluation kinds. General is the zero value, so an unset field reads
 * as General.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum EvaluateElementType
    {
        [EnumMember]
        General,

        [EnumMember]
        Scenario,

        [EnumMember]
        ActionEffect,

        [EnumMember]
        SpecialEffects,

        [EnumMember]
        ActorGames,

        [EnumMember]
        Comedy,

        [EnumMember]
        Thriller,
        [EnumMember]
        Animation,

        [EnumMember]
        Horror
    }
}
