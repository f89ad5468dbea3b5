/*
 * Data-contract enum with no named values; its default is still 0.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ConversationParticipantType
    {
    }
}
