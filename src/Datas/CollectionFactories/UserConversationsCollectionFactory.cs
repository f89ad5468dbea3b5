/*
 * Keeps one UserConversations document per user, with conversation lists for each provider, and
 * finds a user by the sender id of the given provider. AddUserConversation is the write path: when
 * no user matches, it builds, completes and inserts a new document; otherwise it completes the
 * stored one, appends the item and replaces the document by Id. The other members read users by
 * id, email, name or page, or change one field and write the whole document back. Every write
 * waits until MongoDB finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.SharedObject.Conversations;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories
{
    public class UserConversationsCollectionFactory : CollectionFactory<UserConversations>
    {
        public UserConversationsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName) { }

        public UserConversations GetUserWithConversations(string senderId, ProviderConversationType type)
        {
            switch (type)
            {
                // Each provider case matches its own conversations' SenderId, and SingleOrDefault
                // throws if two users share it.
                case ProviderConversationType.Facebook: return GetCollectionQuery().SingleOrDefault(a => a.FacebookConversations.SenderId == senderId);
                case ProviderConversationType.MicrosoftEmulator: return GetCollectionQuery().SingleOrDefault(a => a.MicrosoftEmulatorConversations.SenderId == senderId);
                case ProviderConversationType.Skype: return GetCollectionQuery().SingleOrDefault(a => a.SkypeConversations.SenderId == senderId);
                case ProviderConversationType.Test: return GetCollectionQuery().SingleOrDefault(a => a.TestConversations.SenderId == senderId);
                // Returning null for None makes AddUserConversation create a new user for every
                // None message.
                case ProviderConversationType.None: return null;

                // Enum values that have no case above are rejected.
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void AddNewUserWithConversations(string senderId, ProviderConversationType type, ConversationItem conversation)
        {
            var conv = new UserConversations(senderId, type);
            // The completor runs before the first conversation is added, the same order used when
            // updating an existing user.
            CompleteInformations(conv, type);
            conv.AddConversation(type, conversation);

            Add(conv);
        }

        public void UpdateUserWithConversations(UserConversations conversations)
        {
            var filter = Builders<UserConversations>.Filter.Eq(s => s.Id, conversations.Id);
            Db.GetCollection<UserConversations>(CollectionName).ReplaceOneAsync(filter, conversations).Wait();
        }
        /// <summary>
        /// Contains no await, so all work, including the blocking writes, runs on the caller's
        /// thread before the returned task completes.
        /// </summary>
        public async Task AddUserConversation(string senderId, ProviderConversationType type, ConversationItem conversation)
        {
            UserConversations conv = GetUserWithConversations(senderId, type);
            if (conv == null)
            {
                AddNewUserWithConversations(senderId, type, conversation);
                return;
            }

            CompleteInformations(conv, type);
            conv.AddConversation(type, conversation);
            UpdateUserWithConversations(conv);
        }

        private void CompleteInformations(UserConversations user, ProviderConversationType type)
        {
            UserConversationCompletor completor = new UserConversationCompletor(user, type);
            completor.Complete();
        }

        public List<ConversationItem> GetPreviousConversations(string senderId, ProviderConversationType type, int offset)
        {
            UserConversations user = GetUserWithConversations(senderId, type);
            List<ConversationItem> conversations = user?.GetConversations(type);

            // Returns null for an unknown user; otherwise it returns at most offset items, newest
            // first, for example the 5 most recent of 12 when offset is 5.
            return conversations?.OrderByDescending(o => o.CreatedDate).Take(offset).ToList();
        }

        public void SetLocation(string senderid, ProviderConversationType type, UserLocation location)
        {
            UserConversations user = GetUserWithConversations(senderid, type);
            // An unknown sender leaves the collection unchanged.
            if (user == null) return;
            user.UserLocation = location;
            UpdateUserWithConversations(user);
        }

        public void ActivateEmail(string id)
        {
            UserConversations user = GetCollectionQuery().SingleOrDefault(a => a.Id == id);
            if (user == null) return;
            user.Email.EmailIsActivated = true;
            UpdateUserWithConversations(user);
        }

        public List<UserConversations> GetUsersAsContact(List<string> userids)
        {
            // Loads every user and filters in memory; results follow collection order rather than
            // the order of userids, and repeated ids add no duplicates.
            return GetCollectionQuery().ToList().Where(a => userids.Any(b => b == a.Id)).ToList();
        }

        public bool UserExistByEmail(string email)
        {
            // The null check skips users that have no Email object.
            return GetCollectionQuery().Any(a => a.Email != null && a.Email.Email == email);
        }

        public UserConversations GetUserByEmail(string email)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Email != null && a.Email.Email == email);
        }

        public List<UserConversations> GetUsersByEmails(List<string> emails)
        {
            return GetCollectionQuery().Where(a => a.Email != null && emails.Contains(a.Email.Email)).ToList();
        }

        public List<UserConversations> GetUserByNames(string term)
        {
            // The term is lower-cased before HasThisName runs, in memory, against every stored
            // user.
            return GetCollectionQuery().ToList().Where(a => a.HasThisName(term.ToLower())).ToList();
        }

        public UserConversations GetUserByUserId(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Id == userid);
        }

        public UserConversations GetUserByName(string name)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Name == name);
        }

        public List<UserConversations> GetUsers(int start, int offset)
        {
            // Sorting by Name keeps pages consistent between calls; unlike the other pagers, -1
            // has no special meaning here.
            return GetCollectionQuery().OrderBy(a => a.Name).Skip(start).Take(offset).ToList();
        }
    }
}
