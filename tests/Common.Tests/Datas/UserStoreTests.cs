/*
 * Tests the user conversation factory. Messages are grouped per sender and provider. The tests
 * also cover location, email activation, profile filling for new senders, name search and paged
 * listing. NewTestUser stores a first message for a unique Test sender and reads the user back.
 * The other tests build on it and rely on unique names in the shared store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Datas.CollectionFactories;
using Common.SharedObject.Conversations;
using Xunit;

namespace Common.Tests.Datas
{
    public class UserStoreTests
    {
        private static readonly UserConversationsCollectionFactory Factory = MongoContext.Instance.UserConversationFactory;

        /// <summary>
        /// The add returns a task. Wait makes sure the message is stored before the user is read
        /// back.
        /// </summary>
        internal static UserConversations NewTestUser(string message = "Bonjour")
        {
            var sender = Unique.Name("sender");
            Factory.AddUserConversation(sender, ProviderConversationType.Test, new ConversationItem { Message = message, CreatedDate = DateTime.Now }).Wait();
            return Factory.GetUserWithConversations(sender, ProviderConversationType.Test);
        }

        [Fact]
        public void MessagesOfASenderGoToOneUserWithItsLocationAndEmail()
        {
            var user = NewTestUser();
            var sender = user.GetSenderId();
            // A second message from the same sender, one minute later.
            Factory.AddUserConversation(sender, ProviderConversationType.Test, new ConversationItem { Message = "Encore", CreatedDate = DateTime.Now.AddMinutes(1) }).Wait();

            // Both messages land on one user.
            Assert.Single(Factory.GetItems(), a => a.TestConversations?.SenderId == sender);
            // A limit of 1 returns only the latest message, "Encore". A limit of 10 returns both.
            Assert.Equal(new[] { "Encore" }, Factory.GetPreviousConversations(sender, ProviderConversationType.Test, 1).Select(a => a.Message));
            Assert.Equal(2, Factory.GetPreviousConversations(sender, ProviderConversationType.Test, 10).Count);
            // A provider on which the user has no conversation gives null, not an empty list.
            Assert.Null(Factory.GetPreviousConversations(sender, ProviderConversationType.Skype, 10));

            // The location is set by sender and provider, then read back by user Id.
            Factory.SetLocation(sender, ProviderConversationType.Test, new UserLocation { Date = DateTime.Now, Location = new Location { Lat = 48.85, Lng = 2.35 } });
            Assert.Equal(48.85, Factory.GetUserByUserId(user.Id).UserLocation.Location.Lat);

            var email = Unique.Name("marie") + "@mail.test";
            // Reloaded after SetLocation, so the object passed to UpdateUserWithConversations
            // starts from the stored state.
            user = Factory.GetUserByUserId(user.Id);
            user.Email.Email = email;
            Factory.UpdateUserWithConversations(user);
            // Setting an email through an update does not mark it as set up. Only ActivateEmail
            // does.
            Assert.False(Factory.GetUserByEmail(email).EmailIsSetup());
            Factory.ActivateEmail(user.Id);
            Assert.True(Factory.GetUserByEmail(email).EmailIsSetup());
            Assert.True(Factory.UserExistByEmail(email));
            Assert.False(Factory.UserExistByEmail("nobody@mail.test"));
            // Unknown emails are skipped rather than returned as null entries.
            Assert.Equal(new[] { user.Id }, Factory.GetUsersByEmails(new List<string> { email, "nobody@mail.test" }).Select(a => a.Id));
            Assert.Equal(new[] { user.Id }, Factory.GetUsersAsContact(new List<string> { user.Id }).Select(a => a.Id));
        }

        [Fact]
        public void NewSendersGetTheirProfileNameAndPhoto()
        {
            // New Facebook and emulator senders get a profile name and photo when they are added.
            // For this Facebook id the test expects the profile served by the local test server.
            Factory.AddUserConversation("2611970001", ProviderConversationType.Facebook, new ConversationItem { Message = "Salut" }).Wait();
            var facebook = Factory.GetUserWithConversations("2611970001", ProviderConversationType.Facebook);
            Assert.Equal(("Léa Martin", "http://127.0.0.1/profiles/lea.jpg"), (facebook.Name, facebook.Photo));

            var sender = Unique.Name("emulator");
            Factory.AddUserConversation(sender, ProviderConversationType.MicrosoftEmulator, new ConversationItem { Message = "Salut" }).Wait();
            var emulator = Factory.GetUserWithConversations(sender, ProviderConversationType.MicrosoftEmulator);
            // An emulator sender is named "User N", with N from 1 to 99.
            Assert.Matches("^User [1-9][0-9]?$", emulator.Name);
            Assert.Equal("http://bot.service.example/Images/profile.photo.png", emulator.Photo);
        }

        [Fact]
        public void UsersAreFoundByNameAndPagedInNameOrder()
        {
            // The unique family suffix keeps the name search and the ordering check limited to
            // these three users.
            var family = Unique.Name("fam");
            var names = new[] { "Chloé " + family, "Alice " + family, "Bruno " + family };
            foreach (var name in names)
            {
                var user = NewTestUser();
                user.Name = name;
                Factory.UpdateUserWithConversations(user);
            }

            Assert.Equal(3, Factory.GetUserByNames(family.ToUpper()).Count);
            Assert.Equal(names[1], Factory.GetUserByName(names[1]).Name);
            var all = Factory.GetUsers(0, 10000).Select(a => a.Name).Where(a => a != null && a.EndsWith(family)).ToList();
            // Users are listed in name order: Alice, Bruno, Chloé.
            Assert.Equal(new[] { names[1], names[2], names[0] }, all);
            // The first argument of GetUsers is an offset and the second a count: skipping 1 of
            // the first 3 equals GetUsers(1, 2).
            Assert.Equal(Factory.GetUsers(0, 3).Skip(1).Select(a => a.Id), Factory.GetUsers(1, 2).Select(a => a.Id));
        }
    }
}
