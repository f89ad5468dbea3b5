/*
 * Wraps a list of suggestable movies that are looked up by link. Each filter returns a new
 * repository over a fresh list, so callers can change a filtered result without touching the
 * source list, while the movie objects themselves are shared.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MoviesRepository: IMoviesRepository
    {
        public List<IMovieSuggestable> Items { get; set; }

        public MoviesRepository()
        {
            Items = new List<IMovieSuggestable>();
        }
        public MoviesRepository(IEnumerable<IMovieSuggestable> movies)
        {
            // The new list copies references from the sequence, so a later Add or Remove here
            // leaves the source list unchanged.
            Items = new List<IMovieSuggestable>(movies);
        }

        public bool HasMovie(string link)
        {
            return Items.Any(a => a.Link == link);
        }

        public IMovieSuggestable GetMovie(string url)
        {
            // SingleOrDefault returns null when no link matches and throws
            // InvalidOperationException if two movies share the link.
            return Items.SingleOrDefault(a => a.Link == url);
        }

        public IMoviesRepository GetMovies(System.Func<string, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat.Invoke(a.Link)));
        }

        public IMoviesRepository GetMoviesWithThisCategories(System.Func<List<string>, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat.Invoke(a.GetCategories())));
        }

        public IMoviesRepository GetMoviesWithThisTags(System.Func<List<string>, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat.Invoke(a.GetTags())));
        }

        public Dictionary<string, int> GetTagsGroupedByMovies()
        {
            var dic = new Dictionary<string, int>();
            // Counts one for each tag occurrence: movies tagged [a, b] and [a] give {a: 2, b: 1},
            // and a tag repeated within one movie is counted each time.
            Items.ForEach(movie => movie.GetTags().ForEach(tag =>
            {
                if (!dic.ContainsKey(tag))
                {
                    dic.Add(tag, 1);
                }
                else
                {
                    dic[tag]++;
                }
            }));
            return dic;
        }

        public IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<IActorLiked> actors)
        {
            // Keeps movies for which HasMinSpectatorNote(3) holds and which feature any of the
            // given actors, matched by the actor's link.
            return new MoviesRepository(Items.Where(movie =>
                movie.HasMinSpectatorNote(3) && actors.Any(actor => movie.HasActor(actor.Actor.Link))).ToList());
        }

        public void ReplaceMovie(int index, IMovieSuggestable movieSuggestable)
        {
            // Uses the List indexer, which throws ArgumentOutOfRangeException outside 0 to Count
            // minus one.
            Items[index] = movieSuggestable;
        }
    }

    public interface IMoviesRepository
    {
        List<IMovieSuggestable> Items { get; set; }

        IMovieSuggestable GetMovie(string url);
        bool HasMovie(string moviesLiked);
        IMoviesRepository GetMovies(System.Func<string, bool> predicat);
        IMoviesRepository GetMoviesWithThisCategories(System.Func<List<string>, bool> predicat);
        IMoviesRepository GetMoviesWithThisTags(System.Func<List<string>, bool> predicat);
        Dictionary<string, int> GetTagsGroupedByMovies();
        IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<IActorLiked> actors);
        void ReplaceMovie(int index, IMovieSuggestable movieSuggestable);
    }
}
