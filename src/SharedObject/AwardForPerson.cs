/*
 * Serializable data-contract class that declares no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class AwardForPerson
    {
    }
}
