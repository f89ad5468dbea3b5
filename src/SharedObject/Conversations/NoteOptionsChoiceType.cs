/*
 * Two data-contract note choices; Monumental, declared first, is the default 0.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum NoteOptionsChoiceType
    {
        [EnumMember]
        Monumental,
        [EnumMember]
        Excellent
    }
}
