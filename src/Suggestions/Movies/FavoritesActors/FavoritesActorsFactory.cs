/*
 * Finds favourite actors from liked movies. Each role tagged Monumental is recorded with its
 * movie. Excellent roles count only when the same person holds at least four of them in one movie.
 * The collected elements become OutPutRoles at the end of Build.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using MoreLinq;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public 	class 	FavoritesActorsFactory
    {
        private readonly IEnumerable<IMovieLikable> _movies;
        public IEnumerable<IActorWithMovieLiked> OutPutRoles { get; private set; }

        public FavoritesActorsFactory(IEnumerable<IMovieLikable> movies)
        {
            _movies = movies;
        }

        public void Build()
        {
            var elementsFactory = new ActorWithMovieLikedsFactory();
            _movies.ForEach(movie =>
            {
                if (movie.GetRoles().Any() == false)
                    return;
                movie.GetRoles().Where(a => a.Pattern == NoteOptionsChoiceType.Monumental.ToString()).ForEach(role =>
                {
                    elementsFactory.SetElement(role.Person, movie.Movie, NoteOptionsChoiceType.Monumental);
                });
                // Grouping is per movie, so the four Excellent roles must belong to one person
                // within a single movie, and DistinctBy then records that person once.
                movie
                    .GetRoles()
                    .Where(a => a.Pattern == NoteOptionsChoiceType.Excellent.ToString())
                    .GroupBy(a => a.Person.Link, x => x)
                    .Where(a => a.Count() >= 4)
                    .SelectMany(a => a)
                    .DistinctBy(a => a.Person.Link)
                    .ForEach(role =>
                     {
                         elementsFactory.SetElement(role.Person, movie.Movie, NoteOptionsChoiceType.Excellent);
                     });
            });
            

            OutPutRoles = elementsFactory.Elements.AsEnumerable();
        }
    }
}
