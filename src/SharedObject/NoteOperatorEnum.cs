/*
 * Data contract enum of three comparison operators. Equal is the zero value.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum NoteOperatorEnum
    {
        [EnumMember]
        Equal,
        [EnumMember]
        GreatThan,
        [EnumMember]
        LessThan
    }
}
