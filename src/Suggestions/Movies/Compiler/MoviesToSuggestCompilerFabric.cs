/*
 * Maps each compiler type to a constructor function, so Get builds a fresh compiler for the given
 * args. The single Instance holds entries for ByTags and ByFavoritesActors, and any other type
 * makes the indexer throw KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesToSuggestCompilerFabric : Dictionary<MoviesToSuggestCompilerType, Func<MoviesToSuggestArgs, MoviesToSuggestCompiler>>
    {
        public static MoviesToSuggestCompilerFabric Instance { get; } =
            new MoviesToSuggestCompilerFabric();

        MoviesToSuggestCompilerFabric()
        {
            Add(MoviesToSuggestCompilerType.ByTags,
                a => new MoviesByTagsToSuggestCompiler(a));

            Add(MoviesToSuggestCompilerType.ByFavoritesActors,
                a => new MoviesByFavoritesActorToSuggestCompiler(a));
        }

        public MoviesToSuggestCompiler Get(MoviesToSuggestCompilerType type, MoviesToSuggestArgs args)
        {
            return this[type](args);
        }
    }
}
