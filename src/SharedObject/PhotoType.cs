/*
 * Data contract flags enum with two members: poster at zero and image at one.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract, Flags]
    public enum PhotoType
    {
        [EnumMember]
        poster,

        [EnumMember]
        image,
    }
}
