/*
 * Stores the recent conversations of one sender for a provider type and caps how many are kept as
 * items are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ProviderConversations
    {
        public ProviderConversations()
        {
            Conversations = new List<ConversationItem>();
        }

        public ProviderConversations(string senderId) : this()
        {
            SenderId = senderId;
        }

        [DataMember]
        public ProviderConversationType ProviderType { get; set; }

        [DataMember]
        public string SenderId { get; set; }

        [DataMember]
        public List<ConversationItem> Conversations { get; set; }

        public void Add(ConversationItem conversation)
        {
            Conversations.Add(conversation);
            // Re-sorts newest first and keeps ten. An eleventh add therefore drops the oldest by
            // CreatedDate, which may be the item just added.
            Conversations =
                this.Conversations.OrderByDescending(o => o.CreatedDate)
                    .Take(10).ToList();
        }
    }
}
