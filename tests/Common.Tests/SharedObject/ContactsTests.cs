/*
 * Checks the per-user bookkeeping in UserContactsSystem, the notification timing of a booked
 * projection, subscriptions, the navigation path, and the cache keys and image path parts built
 * from search arguments. The propagation test drives four kinds through the same add, check and
 * list delegates, so each kind must keep one entry per user and link. The booking test follows one
 * booking through add, replace, seance update and removal, where errors raise a plain Exception.
 * Keys are compared as exact strings, so any change of separator or segment order breaks them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Datas.CollectionFactories.Cinemas;
using Common.ImageRecorders;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Conversations.Subscribtions;
using Evrifen.Service.Utilities;
using Xunit;

namespace Common.Tests.SharedObject
{
    public class ContactsTests
    {
        [Fact]
        public void EachKindOfPropagationIsRecordedOncePerUrl()
        {
            var contacts = new UserContactsSystem();
            // Each tuple pairs a kind's add method, its already-recorded check and the list it
            // writes to, so the loop below asserts the same rules for all four kinds.
            var kinds = new (Action<string, string, UserPropagatedItemState> add, Func<string, string, bool> already, List<UserPropagatedItems> list)[]
            {
                (contacts.AddSharedMovies, contacts.AreadySharedMovie, contacts.SharedItems),
                (contacts.AddNotifiedMovie, contacts.AreadyNotifiedMovie, contacts.NotifiedItems),
                (contacts.AddProposedMovie, contacts.AreadyProposedMovie, contacts.ProposedItems),
                (contacts.AddAskAdviceMovie, contacts.AreadyAskAdviceMovie, contacts.AskAdviceItems)
            };
            foreach (var (add, already, list) in kinds)
            {
                Assert.False(already("u1", "/film"));
                add("u1", "/film", UserPropagatedItemState.New);
                // A second add for the same user and link is ignored: the list still holds one
                // entry with its first state, New, not Done.
                add("u1", "/film", UserPropagatedItemState.Done);
                Assert.True(already("u1", "/film"));
                // The check is per user: the same link recorded for u1 does not count for u2.
                Assert.False(already("u2", "/film"));
                Assert.Equal(UserPropagatedItemState.New, list.Single().MoviesShared.Single().State);
            }
            Assert.False(contacts.AreadySharedMovie("u1", "/other"));
            // Users holds u1 once although four kinds recorded it.
            Assert.Equal(new[] { "u1" }, contacts.Users);

            // Null lists are recreated by the first add of their kind, so every check afterwards
            // finds its entry.
            var stored = new UserContactsSystem { SharedItems = null, NotifiedItems = null, ProposedItems = null, AskAdviceItems = null };
            stored.AddSharedMovies("u1", "/film", UserPropagatedItemState.New);
            stored.AddNotifiedMovie("u1", "/film", UserPropagatedItemState.New);
            stored.AddProposedMovie("u1", "/film", UserPropagatedItemState.New);
            stored.AddAskAdviceMovie("u1", "/film", UserPropagatedItemState.New);
            Assert.True(stored.AreadySharedMovie("u1", "/film") && stored.AreadyNotifiedMovie("u1", "/film") &&
                        stored.AreadyProposedMovie("u1", "/film") && stored.AreadyAskAdviceMovie("u1", "/film"));
        }

        [Fact]
        public void BookingsAreAddedUpdatedAndRemovedForKnownUsersOnly()
        {
            var contacts = new UserContactsSystem();
            var time = new DateTime(2026, 6, 1, 18, 0, 0);
            contacts.AddBookedItem(new MovieProjectedBooked { Url = "/film", Time = time, Contacts = { "u1" } }, UserPropagatedItemState.New);
            // A booking for a link already booked replaces the time and contacts of the single
            // entry instead of adding a second one. Its new contact u2 joins Users.
            contacts.AddBookedItem(new MovieProjectedBooked { Url = "/film", Time = time.AddDays(1), Contacts = { "u1", "u2" } }, UserPropagatedItemState.New);
            Assert.Equal((time.AddDays(1), 2), (contacts.BookedItems.Movies.Single().Time, contacts.BookedItems.Movies.Single().Contacts.Count));
            Assert.Equal(new[] { "u1", "u2" }, contacts.Users);
            // The check matches on the link alone here, since the given time and contacts are
            // empty.
            Assert.True(contacts.AreadyBookedMovie(new MovieProjectedBooked { Url = "/film" }, UserPropagatedItemState.All));

            // u2 is a contact of the booking, so the update is accepted. The expected time is the
            // update's time two hours later (18:00 to 20:00), while the seance text is kept as
            // 20:30.
            contacts.UpdateSeanceBookedItem(new MovieProjectedBooked { Url = "/film", Time = time, Contacts = { "u2" }, Seance = new UserSeanceChoosed { Seance = "20:30" } });
            Assert.Equal((time.AddHours(2), "20:30"), (contacts.BookedItems.Movies.Single().Time, contacts.BookedItems.Movies.Single().Seance.Seance));
            // Updating with a contact not in the booking, or with a link never booked, throws.
            // Assert.Throws requires exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => contacts.UpdateSeanceBookedItem(new MovieProjectedBooked { Url = "/film", Contacts = { "stranger" } }));
            Assert.Throws<Exception>(() => contacts.UpdateSeanceBookedItem(new MovieProjectedBooked { Url = "/none" }));
            // Removal throws the same way for an unknown user or link.
            Assert.Throws<Exception>(() => contacts.RemoveBookedItem("stranger", "/film"));
            Assert.Throws<Exception>(() => contacts.RemoveBookedItem("u1", "/none"));
            // Removing for u1 drops the whole booking, though u2 is still one of its contacts.
            contacts.RemoveBookedItem("u1", "/film");
            Assert.Empty(contacts.BookedItems.Movies);
        }

        [Fact]
        public void BookedMovieIsNotifiedOnceItsDayHasCome()
        {
            // A booking for today in Paris time, with a seance later today, is ready to notify and
            // its date reads as today.
            var booked = new MovieProjectedBooked { Time = Utility.ParisDateTime(DateTime.Now), Seance = new UserSeanceChoosed { Seance = "23:59" } };
            Assert.True(booked.IsReadyToNotify());
            Assert.Equal("aujourd'hui ", booked.GetDateToWatch());
            // Once the seance is marked notified, neither notification is offered again.
            booked.Seance.SetNotifiedState();
            Assert.False(booked.IsReadyToNotify());
            Assert.False(booked.ReadyToNotifyAfterBooked());
            // A booking two days ahead is not ready yet, and one without a seance is not ready
            // either.
            Assert.False(new MovieProjectedBooked { Time = DateTime.Now.AddDays(2), Seance = new UserSeanceChoosed { Seance = "23:59" } }.IsReadyToNotify());
            Assert.False(new MovieProjectedBooked { Time = DateTime.Now }.IsReadyToNotify());

            // A booking from yesterday with an empty seance is ready for the after-booking
            // notification until that notification is marked.
            var past = new MovieProjectedBooked { Time = DateTime.Now.AddDays(-1), Seance = new UserSeanceChoosed() };
            Assert.True(past.ReadyToNotifyAfterBooked());
            past.Seance.SetNotifiedAfterBooked();
            Assert.False(past.ReadyToNotifyAfterBooked());
            // Three days ahead is too early for the after-booking notification.
            Assert.False(new MovieProjectedBooked { Time = DateTime.Now.AddDays(3), Seance = new UserSeanceChoosed() }.ReadyToNotifyAfterBooked());
            // A day-old booking probably has seances; one eight days ahead does not.
            Assert.Equal((true, false), (past.HasProbablySeances(), new MovieProjectedBooked { Time = DateTime.Now.AddDays(8) }.HasProbablySeances()));
        }

        [Fact]
        public void SubscriptionsAndNavigationKeepOneEntryEach()
        {
            var subscription = new FavoritesMoviesSubscribtion();
            subscription.AddSubscriber("a");
            // Adding the same subscriber twice keeps one entry, and subscribers are kept apart
            // from subscriptions.
            subscription.AddSubscriber("a");
            subscription.AddSubscriptions("b");
            Assert.Equal(new[] { "a" }, subscription.Subscribers);
            Assert.Equal((true, false), (subscription.AreadySubscribe("a"), subscription.AreadySubscription("a")));
            subscription.RemoveSubscriber("a");
            subscription.RemoveSubscriptions("b");
            Assert.False(subscription.AreadySubscribe("a") || subscription.AreadySubscription("b"));

            var session = new NavigateSession();
            session.Add(0, "films");
            session.Add(1, "drames");
            session.Add(2, "2020");
            // Adding at a level already filled replaces it and drops every deeper level, so level
            // 2 reads back as an empty string.
            session.Add(1, "polars");
            Assert.Equal(("films", "polars", ""), (session.GetQuery(0), session.GetQuery(1), session.GetQuery(2)));
            session.Clean();
            Assert.Empty(session.Items);
        }

        [Fact]
        public void CacheKeysAndImagePathPartsAreBuiltFromTheArguments()
        {
            // Keys join a fixed prefix with each argument using underscores.
            Assert.Equal("cinemas_by_urls_a_b", KeyFormer.GetKeyByUrls(new List<string> { "a", "b" }));
            var date = new DateTime(2026, 1, 2, 15, 0, 0);
            // Segments are appended with no separator between them. The empty second list and the
            // MinValue end date add no segment. The start date uses its Date part in invariant
            // format, and the default range reads 0_-1.
            Assert.Equal("cinemas_by_filter_args_categories_drame_polarstart_" + date.Date.ToString(CultureInfo.InvariantCulture) + "participants_Anna" +
                         new NoteArgumentEnity { Note = 3.5, Operator = NoteOperatorEnum.GreatThan } + "range_0_-1",
                KeyFormer.GetKeyByFilterArgs(new List<string> { "drame", "polar" }, new List<string>(), date, DateTime.MinValue, new List<string> { "Anna" },
                    new NoteArgumentEnity { Note = 3.5, Operator = NoteOperatorEnum.GreatThan }));
            // The note's text differs by operator and by value, so keys for different note filters
            // differ.
            Assert.NotEqual(new NoteArgumentEnity { Note = 3.5, Operator = NoteOperatorEnum.Equal }.ToString(), new NoteArgumentEnity { Note = 3.5, Operator = NoteOperatorEnum.LessThan }.ToString());
            Assert.NotEqual(new NoteArgumentEnity { Note = 3, Operator = NoteOperatorEnum.Equal }.ToString(), new NoteArgumentEnity { Note = 4, Operator = NoteOperatorEnum.Equal }.ToString());
            // Both dates at MinValue are left out, leaving only the range.
            Assert.Equal("cinemas_by_filter_args_range_2_5", KeyFormer.GetKeyByArgs(DateTime.MinValue, DateTime.MinValue, 2, 5));
            // A date given as the start and the same date given as the end yield different keys.
            Assert.NotEqual(KeyFormer.GetKeyByArgs(date, DateTime.MinValue, 0, 5), KeyFormer.GetKeyByArgs(DateTime.MinValue, date, 0, 5));
            var none = new List<string>();
            Assert.NotEqual(KeyFormer.GetKeyByFilterArgs(none, none, date, DateTime.MinValue, none, null), KeyFormer.GetKeyByFilterArgs(none, none, DateTime.MinValue, date, none, null));

            var request = new MovieSeanceImageRequest("id", date, "Salle d'Or 3", "3D VF", "20:30");
            // The date becomes day_month_year, and spaces, the apostrophe and the colon become
            // underscores.
            Assert.Equal(("02_01_2026", "Salle_d_Or_3", "3D_VF", "20_30"), (request.Date, request.Room, request.Format, request.Time));
        }
    }
}
