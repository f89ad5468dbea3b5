/*
 * Bundles the candidate movie repository and the user into one read-only argument object, which
 * the suggestion factories receive at construction.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MoviesToSuggestArgs
    {
        public MoviesToSuggestArgs(IMoviesRepository movies, IUserSuggestable user)
        {
            InputMovies = movies;
            User = user;
        }

        public IMoviesRepository InputMovies { get; }
        public IUserSuggestable User { get; }
    }
}
