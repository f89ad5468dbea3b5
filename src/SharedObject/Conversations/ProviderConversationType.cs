/*
 * Where a user's conversation comes from; the example stores its user under Test, and None is
 * last.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ProviderConversationType
    {
        [EnumMember]
        Facebook,
        [EnumMember]
        MicrosoftEmulator,
        [EnumMember]
        Skype,
        [EnumMember]
        Test,
        [EnumMember]
        None
    }
}
