/*
 * Base for movie suggestion compilers: Compute fills OutPutMovies and returns the compiler for
 * chaining, and Inject merges in another compiler's result. The base versions of both change
 * nothing. HasOutPutMovies is false for null or empty output.
 */
using System.Linq;

namespace Common.Suggestions.Movies.Compiler
{
    public abstract class MoviesToSuggestCompiler
    {
        public MoviesToSuggestArgs Args;
        public IMoviesRepository OutPutMovies { get; protected set; }

        protected MoviesToSuggestCompiler(MoviesToSuggestArgs args)
        {
            Args = args;
        }

        public virtual MoviesToSuggestCompiler Compute()
        {
            return this;
        }

        public virtual MoviesToSuggestCompiler Inject(MoviesToSuggestCompiler injectable)
        {
            return this;
        }

        public virtual bool HasOutPutMovies()
        {
            return OutPutMovies != null && OutPutMovies.Items.Any();
        }
    }
}
