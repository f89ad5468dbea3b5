/*
 * Keeps a user's liked movies and a counter of how often the favourite-movies question was asked,
 * which decides whether to ask again. Queries pick movies by pattern string or degree and return
 * links or lists, and removal matches on movie link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MoreLinq;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class MoviesSystemLiked : ElementsSystemLikedBase, IRelaunchableElement
    {
        public MoviesSystemLiked()
        {
            Elements = new List<MovieLiked>();
        }

        public MoviesSystemLiked(UserConversations parent) : this()
        {
            Parent = parent;
        }

        [IgnoreDataMember]
        public UserConversations Parent { get; set; }

        [DataMember]
        public List<MovieLiked> Elements { get; set; }

        public List<string> GetLinks(int degree = -1)
        {
            // The default -1 means no degree filter; otherwise it keeps degrees at or above the
            // given one, so degree 3 keeps 3, 4 and 5.
            var satisfieds = Elements.Where(a => degree == -1 || a.Degree >= degree);
            var satisfiedsToReturnLinks = new List<string>();
            if (satisfieds.Any())
            {
                satisfiedsToReturnLinks = satisfieds.Select(a => a.Movie.Link).ToList();
            }
            return satisfiedsToReturnLinks;
        }

        public bool HasLastElements(int count, ElementLikedMovieType type)
        {
            // An empty list returns false here, although All on an empty sequence would return
            // true.
            if (Elements.Any())
            {
                // Checks only the most recent count elements in list order.
                return Elements.TakeLast(count).All(a => a.Pattern == type.ToString());        
            }

            return false;
        }

        [DataMember]
        public int FavoritesMoviesQuestionCount { get; set; }

        public void IncreaseFavoritesMoviesQuestionCount()
        {
            FavoritesMoviesQuestionCount++;
        }

        public bool FavoritesMoviesQuestionIsClosed()
        {
            // Closed after more than three asks, so the fourth increment closes it.
            return FavoritesMoviesQuestionCount > 3;
        }

        public bool FavoritesMoviesQuestionAreadyAsked()
        {
            return FavoritesMoviesQuestionCount > 0;
        }

        public List<MovieLiked> GetFavoritesMovies()
        {
            return Elements.Where(a => a.Pattern == ElementLikedMovieType.AlreadySeenAndMyFavorite.ToString()).OrderByDescending(a => a.UpdatedDate).ToList();
        }

        public List<MovieLiked> GetMoviesToWatch()
        {
            return Elements.Where(a => a.Pattern == ElementLikedMovieType.MustToSee.ToString()).ToList();
        }

        public void RemoveElement(MovieLiked element)
        {
            // Removes every movie sharing the element's link, so all duplicates by link go.
            Elements.RemoveAll(a => a.GetLink() == element.GetLink());
        }

        public bool ToRePushAsk()
        {
            // Asks again only while the count is from 1 through 3.
            return FavoritesMoviesQuestionAreadyAsked() && !FavoritesMoviesQuestionIsClosed();
        }

    }
}
