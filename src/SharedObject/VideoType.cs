/*
 * Data contract flags enum of four video kinds with implicit values 0, 1, 2 and 3.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract, Flags]
    public enum VideoType
    {
        [EnumMember]
        teaser,

        [EnumMember]
        trailer,

        [EnumMember]
        emission,

        [EnumMember]
        extract
    }
}
