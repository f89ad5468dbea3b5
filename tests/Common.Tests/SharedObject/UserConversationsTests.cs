/*
 * Checks UserConversations: room ordering by favorite flag and consultation count, the status flow
 * of movie reminders, name and sender lookup, the conversation history limit, and the
 * liked-element collections with their re-ask rules and parent links. Every test works on
 * in-memory objects, and the date-based rules are probed with offsets from DateTime.Now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Xunit;

namespace Common.Tests.SharedObject
{
    public class UserConversationsTests
    {
        [Fact]
        public void FavoriteRoomsComeFirstThenTheMostConsulted()
        {
            var user = new UserConversations();
            // Each add counts one consultation, while empty and null names add nothing, which
            // leaves A at 3, B at 1 and C at 2.
            foreach (var room in new[] { "A", "A", "A", "B", "C", "C", "", null })
                user.AddRoom(room);
            // Adding with the flag marks B as favorite and counts again, so B reaches 2.
            user.AddRoom("B", true);

            // Favorites come first, then rooms by consultation count, highest first.
            Assert.Equal(new[] { "B", "A", "C" }, user.GetFavoriteRooms().Select(a => a.Name));
            Assert.Equal(new long[] { 2, 3, 2 }, user.GetFavoriteRooms().Select(a => a.ConsultedCount));
            user.AddRoom("B");
            // B now has 3 consultations, like A. Once B is no longer a favorite, the tie keeps A
            // first.
            user.UnSetFavoriteRoom("B");
            Assert.Equal(new[] { "A", "B", "C" }, user.GetFavoriteRooms().Select(a => a.Name));
        }

        [Fact]
        public void RemindersMoveThroughTheirStatuses()
        {
            var user = new UserConversations();
            // Both dates are set hoursAgo in the past; a negative value puts them in the future.
            UserMovieToRemindModel Remind(UserMovieToRemindStatus status, int hoursAgo)
            {
                var remind = new UserMovieToRemindModel { Status = status, Date = DateTime.Now.AddHours(-hoursAgo), UpdateDate = DateTime.Now.AddHours(-hoursAgo) };
                user.MoviesToRemind.Add(remind);
                return remind;
            }
            var ready = Remind(UserMovieToRemindStatus.ReadyToActivate, 5);
            var activated = Remind(UserMovieToRemindStatus.Activated, 1);
            var due = Remind(UserMovieToRemindStatus.ReadyToRemind, 3);
            var later = Remind(UserMovieToRemindStatus.ReadyToRemind, -24);

            // The reminder with Activated status is the current one, not the older ready ones.
            Assert.Same(activated, user.GetCurrentMovieToSetUpRemind());
            Assert.True(user.HasMovieToSuggested());
            // Only ReadyToRemind reminders whose date has passed become Suggested. The one dated a
            // day ahead stays ready, so nothing is left to suggest.
            user.SuggestMovies();
            Assert.Equal((UserMovieToRemindStatus.Suggested, UserMovieToRemindStatus.ReadyToRemind), (due.Status, later.Status));
            Assert.False(user.HasMovieToSuggested());
            // The activated reminder goes back to ReadyToActivate and its UpdateDate is refreshed,
            // now later than that of the untouched one.
            user.ResetStatusToReadyActivate();
            Assert.Equal(UserMovieToRemindStatus.ReadyToActivate, activated.Status);
            Assert.True(activated.UpdateDate > ready.UpdateDate);
        }

        [Fact]
        public void NamesSenderAndConversations()
        {
            var user = new UserConversations("fb-1", ProviderConversationType.Facebook) { Email = new EmailEntity { Email = "marie.curie@mail.test" } };
            user.CategoriesLikedForMovies.Elements.AddRange(new[] { new ElementLiked { Name = "drame", Degree = 5 }, new ElementLiked { Name = "polar", Degree = 2 } });
            user.TagsLikedForMovies.Elements.AddRange(new[] { new ElementLiked { Name = "drame", Degree = 4 }, new ElementLiked { Name = "famille", Degree = 3 } });

            // With a minimum degree of 3, only drame and famille remain (polar is at 2). Without a
            // minimum, every name from categories and tags appears once, categories first.
            Assert.Equal(new[] { "drame", "famille" }, user.GetTagsNames(3));
            Assert.Equal(new[] { "drame", "polar", "famille" }, user.GetTagsNames());
            // Without a Name, the name is the part of the email before the at sign, and a term
            // matching part of it is found.
            Assert.Equal("marie.curie", user.GetName());
            Assert.True(user.HasThisName("curie"));
            user.Name = "Marie Salomea Curie";
            // With a full name, the terms salo and mar match case-insensitively while the last
            // word does not.
            Assert.Equal((true, true, false), (user.HasThisName("salo"), user.HasThisName("mar"), user.HasThisName("curie")));
            Assert.Equal(("fb-1", ProviderConversationType.Facebook), (user.GetSenderId(), user.GetSenderType()));
            var emulator = new UserConversations("emu-1", ProviderConversationType.MicrosoftEmulator);
            Assert.Equal(("emu-1", ProviderConversationType.MicrosoftEmulator), (emulator.GetSenderId(), emulator.GetSenderType()));
            var fresh = new UserConversations("new", ProviderConversationType.None);
            // A user created with no provider has no sender id and matches no name.
            Assert.Equal((false, null), (fresh.HasThisName("new"), fresh.GetSenderId()));

            // Twelve messages are added a minute apart; only the last ten are kept and returned
            // newest first, 11 down to 2.
            for (var i = 0; i < 12; i++)
                user.AddConversation(ProviderConversationType.Facebook, new ConversationItem { Message = i.ToString(), CreatedDate = DateTime.Now.AddMinutes(i) });
            Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(a => a.ToString()), user.GetConversations(ProviderConversationType.Facebook).Select(a => a.Message));
            // A provider with no conversations yields null, not an empty list.
            Assert.Null(user.GetConversations(ProviderConversationType.None));
        }

        [Fact]
        public void LikedCollectionsFilterAndAskAgain()
        {
            var user = new UserConversations();
            var tags = user.TagsLikedForMovies;
            tags.Elements.AddRange(new[] { new ElementLiked { Name = "a", Degree = 5 }, new ElementLiked { Name = "b", Degree = 5 }, new ElementLiked { Name = "c", Degree = 3 } });
            // Elements of the given degree are returned minus the excluded names. A degree list
            // returns every element at any listed degree, in stored order.
            Assert.Equal(new[] { "b" }, tags.GetElements(5, new List<string> { "a" }));
            Assert.Equal(new[] { "a", "b", "c" }, tags.GetElements(new List<int> { 5, 3 }));

            tags.LastAskedElement = "b";
            tags.UpdateDate = DateTime.Now.AddDays(-4);
            // A re-ask is due when the last asked element is not end and the collection was
            // updated four days ago; three days ago is too recent.
            Assert.True(tags.ToRePushAsk());
            tags.LastAskedElement = "end";
            Assert.False(tags.ToRePushAsk());
            tags.LastAskedElement = "b";
            tags.UpdateDate = DateTime.Now.AddDays(-3);
            Assert.False(tags.ToRePushAsk());

            var movies = user.Movies;
            // At a question count of zero nothing is re-asked.
            Assert.False(movies.ToRePushAsk());
            // The favorite-movies question is re-asked after the first count. After four counts it
            // is closed and no longer re-asked.
            movies.IncreaseFavoritesMoviesQuestionCount();
            Assert.True(movies.ToRePushAsk());
            Enumerable.Range(0, 3).ToList().ForEach(_ => movies.IncreaseFavoritesMoviesQuestionCount());
            Assert.Equal((false, true), (movies.ToRePushAsk(), movies.FavoritesMoviesQuestionIsClosed()));

            MovieLiked Movie(string link, ElementLikedMovieType type) => new MovieLiked { Movie = new FilmBase { Link = link }, Pattern = type.ToString() };
            movies.Elements.AddRange(new[] { Movie("/1", ElementLikedMovieType.NotInterested), Movie("/2", ElementLikedMovieType.MustToSee), Movie("/2", ElementLikedMovieType.MustToSee) });
            // The last two stored movies are must-see, the last three are not all must-see, and
            // the last one is not of the not-interested type.
            Assert.True(movies.HasLastElements(2, ElementLikedMovieType.MustToSee));
            Assert.False(movies.HasLastElements(3, ElementLikedMovieType.MustToSee));
            Assert.False(movies.HasLastElements(1, ElementLikedMovieType.NotInterested));
            // Removal matches on the link alone, so both /2 entries go although their pattern
            // differs.
            movies.RemoveElement(Movie("/2", ElementLikedMovieType.Archived));
            Assert.Equal(new[] { "/1" }, movies.GetLinks());

            // Setting up as parent points all three collections at the user; undoing it sets them
            // to null.
            user.SetupAsParent();
            Assert.All(new object[] { user.CategoriesLikedForMovies.Parent, user.TagsLikedForMovies.Parent, user.Movies.Parent }, a => Assert.Same(user, a));
            user.UnSetUpAsParent();
            Assert.All(new object[] { user.CategoriesLikedForMovies.Parent, user.TagsLikedForMovies.Parent, user.Movies.Parent }, Assert.Null);
        }
    }
}
