/*
 * Suggests movies featuring the user's favourite actors: when there are any, the output comes from
 * GetFavoritesMoviesByActors on the input movies; otherwise OutPutMovies stays null and
 * HasOutPutMovies is false.
 */
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesByFavoritesActorToSuggestCompiler : MoviesToSuggestCompiler
    {
        public MoviesByFavoritesActorToSuggestCompiler(MoviesToSuggestArgs args) : base(args)
        {
        }

        public override MoviesToSuggestCompiler Compute()
        {
            var favoritesActors = Args.User.GetFavoritesActors();
            if (favoritesActors.Any())
            {
                OutPutMovies = Args.InputMovies.GetFavoritesMoviesByActors(favoritesActors);
            }
            return base.Compute();
        }
    }
}
