/*
 * Per-owner record of contacts and of movie URLs passed to them through four channels: shared,
 * notified, proposed and advice-asked. There are also bookings of projected movies. Each channel
 * is a list of per-user entries, and AddPropagedMovie and AreadyPropagedMovie serve all four
 * channels. Adding to a channel or a booking registers the user ids in Users first. Booking
 * updates and removals require those ids to be registered already and throw otherwise. Lists may
 * be null after deserialization, so the methods recreate or skip them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations.Contacts
{
    [Serializable]
    [DataContract]
    public class UserContactsSystem
    {
        public UserContactsSystem()
        {
            Users = new List<String>();
            SharedItems = new List<UserPropagatedItems>();
            NotifiedItems = new List<UserPropagatedItems>();
            ProposedItems = new List<UserPropagatedItems>();
            BookedItems = new UserBookedItems();
            AskAdviceItems = new List<UserPropagatedItems>();

        }

        private bool AreadyPropagedMovie(List<UserPropagatedItems> list, string userId, string urlMovie)
        {
            // Returns false for a null or empty list, for a user without an entry, and for an
            // entry with no movies. SingleOrDefault throws if two entries share the user id.
            if (list == null || !list.Any())
                return false;
            var areadyShared = list.SingleOrDefault(a => a.UserId == userId);
            if (areadyShared == null)
                return false;

            if (areadyShared.MoviesShared == null || !areadyShared.MoviesShared.Any())
                return false;

            return areadyShared.MoviesShared.Any(a => a.Url == urlMovie);
        }

        public bool AreadySharedMovie(string userId, string urlMovie)
        {
            return this.AreadyPropagedMovie(SharedItems, userId, urlMovie);
        }

        public bool AreadyNotifiedMovie(string userId, string urlMovie)
        {
            return this.AreadyPropagedMovie(NotifiedItems, userId, urlMovie);
        }

        public bool AreadyProposedMovie(string userId, string urlMovie)
        {
            return this.AreadyPropagedMovie(ProposedItems, userId, urlMovie);
        }

        public bool AreadyAskAdviceMovie(string userId, string urlMovie)
        {
            return this.AreadyPropagedMovie(AskAdviceItems, userId, urlMovie);
        }

        public void AddSharedMovies(string userId, string urlMovie, UserPropagatedItemState state)
        {
            // The ??= stores the new list on the property itself, so the entry added to it is kept
            // instead of being lost in a temporary list.
            this.AddPropagedMovie(SharedItems ??= new List<UserPropagatedItems>(), userId, urlMovie, state);
        }

        public void AddNotifiedMovie(string userId, string urlMovie, UserPropagatedItemState state)
        {
            this.AddPropagedMovie(NotifiedItems ??= new List<UserPropagatedItems>(), userId, urlMovie, state);
        }

        public void AddProposedMovie(string userId, string urlMovie, UserPropagatedItemState state)
        {
            this.AddPropagedMovie(ProposedItems ??= new List<UserPropagatedItems>(), userId, urlMovie, state);
        }

        public void AddAskAdviceMovie(string userId, string urlMovie, UserPropagatedItemState state) {
            this.AddPropagedMovie(AskAdviceItems ??= new List<UserPropagatedItems>(), userId, urlMovie, state);
        }

        /// <summary>
        /// Registers the user, finds or creates the user's entry, adds the URL once, and appends
        /// the entry to the channel list only at the end.
        /// </summary>
        private void AddPropagedMovie(List<UserPropagatedItems> list, string userId, string urlMovie, UserPropagatedItemState state)
        {
            this.AddUser(userId);
            var areadyPropaged = list.SingleOrDefault(a => a.UserId == userId);
            if (areadyPropaged == null)
            {
                areadyPropaged = new UserPropagatedItems();
                areadyPropaged.UserId = userId;
            }

            var userPropaged = areadyPropaged;
            // A repeated URL is ignored, so adding a URL as New and then as Seen keeps New.
            // MoviesShared must not be null here.
            if (userPropaged.MoviesShared.All(a => a.Url != urlMovie))
                userPropaged.MoviesShared.Add(new UserPropagatedItem() { Url = urlMovie,State = state });
            // Only a newly created entry passes this check, so an existing entry is never appended
            // twice.
            if (list.All(a => a.UserId != userId))
                list.Add(userPropaged);
        }

        public void AddUser(string userid)
        {
            // A null list is created first. The All check keeps ids unique.
            if (Users == null)
                Users = new List<string>();
            if (Users.All(a => a != userid))
                Users.Add(userid);
        }

        public void RemoveUser(string userid)
        {
            if (Users == null || !Users.Any())
                return;
            // Remove drops only the first match, which is enough because AddUser never stores
            // duplicates.
            if (Users.Any(a => a == userid))
                Users.Remove(userid);
        }

        /// <summary>
        /// Registers every contact, then either inserts the booking or, for a URL already booked,
        /// overwrites its time, contacts and seance. The stored object's other fields stay as they
        /// were.
        /// </summary>
        public void AddBookedItem(MovieProjectedBooked movieProjected, UserPropagatedItemState state)
        {
            // Contacts must not be null, or this throws before anything is stored.
            movieProjected.Contacts.ForEach(this.AddUser);
            if (this.BookedItems == null)
                this.BookedItems = new UserBookedItems();
            if (this.BookedItems.Movies == null)
                this.BookedItems.Movies = new List<MovieProjectedBooked>();
            // On an update the stored object is kept, so later changes to the argument do not
            // reach the stored booking.
            var movieBooked = this.BookedItems.Movies.SingleOrDefault(a => a.Url == movieProjected.Url);
            if (movieBooked == null)
                this.BookedItems.Movies.Add(movieProjected);
            else
            {
                movieBooked.Time = movieProjected.Time;
                movieBooked.Contacts = movieProjected.Contacts;
                movieBooked.Seance = movieProjected.Seance;
            }

        }

        private void CheckIfUserExist(string userid)
        {
            // Throws a plain Exception when Users is null or doesn't contain the id.
            if (Users == null || Users.All(a => a != userid))
                throw new Exception(string.Format("user with id {0} doesn't exist", userid));
        }

        public bool AreadyBookedMovie(MovieProjectedBooked movieProjected, UserPropagatedItemState state)
        {
            // Matches on URL only. Null containers give false.
            var bookedMovie = BookedItems?.Movies?.SingleOrDefault(a => a.Url == movieProjected.Url);
            return bookedMovie != null;
        }

        public void UpdateSeanceBookedItem(MovieProjectedBooked movieProjected)
        {
            // Contacts are checked first, so an unknown contact throws before anything changes.
            // With no bookings container the call then does nothing.
            movieProjected.Contacts.ForEach(this.CheckIfUserExist);
            if (this.BookedItems?.Movies == null)
                return;
            var bookedMovie = this.BookedItems.Movies.SingleOrDefault(a => a.Url == movieProjected.Url);
            if (bookedMovie == null)
                throw new Exception(string.Format("movie with url {0} doesn't exist", movieProjected.Url));
            bookedMovie.Seance = movieProjected.Seance;
            // The stored time is the given time plus two hours, e.g. 18:00 is saved as 20:00.
            bookedMovie.Time = movieProjected.Time.AddHours(2);
            bookedMovie.Contacts = movieProjected.Contacts;
        }

        public void RemoveBookedItem(string userid, string urlmovie)
        {
            // Checks the given user, not the booking's contacts. A missing URL throws. Otherwise
            // every booking with that URL is removed.
            this.CheckIfUserExist(userid);
            if (this.BookedItems?.Movies == null)
                return;
            var bookedMovie = this.BookedItems.Movies.SingleOrDefault(a => a.Url == urlmovie);
            if (bookedMovie == null)
                throw new Exception(string.Format("movie with url {0} doesn't exist", urlmovie));
            this.BookedItems.Movies.RemoveAll(a => a.Url == urlmovie);
        }

        [DataMember]
        public List<UserPropagatedItems> SharedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> NotifiedItems { get; set; }

        [DataMember]
        public List<UserPropagatedItems> ProposedItems { get; set; }


        [DataMember] public List<UserPropagatedItems> AskAdviceItems { get; set; }


        [DataMember]
        public UserBookedItems BookedItems { get; set; }

        /// <summary>
        /// Contact id registry, kept free of duplicates by AddUser.
        /// </summary>
        [DataMember]
        public List<string> Users { get; set; }
    }
}
