/*
 * Groups liked movies under the actors who play in them. The factory keeps one entry per actor
 * full name and appends each movie, with the user's appreciation, to that actor's list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public class ActorWithMovieLiked: IActorWithMovieLiked, IActorLiked
    {
        /// <summary>
        /// Starting with an empty list lets SetElement add movies without a null check.
        /// </summary>
        private ActorWithMovieLiked()
        {
            Movies = new List<ActorWithMovieLikedItem>();
        }

        public ActorWithMovieLiked(Actor actor): this()
        {
            Actor = actor;
        }

        public Actor Actor { get; set; }
        public List<ActorWithMovieLikedItem> Movies { get; set; }
    }

    public class ActorWithMovieLikedItem
    {
        public ActorWithMovieLikedItem(IFilmBase movie,NoteOptionsChoiceType type)
        {
            Movie = movie;
            Appreciation = type;
        }

        public IFilmBase Movie { get; private set; }

        public NoteOptionsChoiceType Appreciation { get; private set; }
    }

    public class ActorWithMovieLikedsFactory
    {
        public List<ActorWithMovieLiked> Elements { get; }

        public ActorWithMovieLikedsFactory()
        {
            Elements = new List<ActorWithMovieLiked>();
        }

        public void SetElement(Actor actor, IFilmBase movie, NoteOptionsChoiceType appreciation)
        {
            // Actors are matched by FullName, not by instance, so a second actor object with the
            // same name joins the first entry, and the first Actor object is kept.
            if (Elements.All(a => a.Actor.FullName != actor.FullName))
            {
                Elements.Add(new ActorWithMovieLiked(actor));
            }
            Elements.SingleOrDefault(a => a.Actor.FullName == actor.FullName)?.Movies.Add(new ActorWithMovieLikedItem(movie, appreciation));
        }
    }
}
