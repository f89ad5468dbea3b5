/*
 * Builds suggestions in tag-degree rounds. It collects tags to discredit and asks
 * RouteCycleFactory for a route sized by the input movie count. For each route element, a degree
 * builder runs, and its movies are appended to the output and removed from the input. Inject then
 * slots another compiler's movies into this list.
 */
using System.Linq;

namespace Common.Suggestions.Movies.Compiler
{
    public class MoviesByTagsToSuggestCompiler : MoviesToSuggestCompiler
    {
        public MoviesByTagsToSuggestCompiler(MoviesToSuggestArgs args) : base(args)
        {
        }

        public override MoviesToSuggestCompiler Compute()
        {
            var tagsToDiscreditFactory = new TagsToDiscreditFactory(Args);
            tagsToDiscreditFactory.Build();

            var routeFactory = new RouteCycleFactory(Args.User, Args.InputMovies.Items.Count());
            routeFactory.Build();
            if (routeFactory.HasRoute())
            {
                routeFactory.RouteCycle.GetElements().ForEach(element =>
                {
                    var builder = new MoviesSuggestorByDegreeBuilder(
                        Args.InputMovies,
                        Args.User,
                        tagsToDiscreditFactory.Tags,
                        element.TagDegree,
                        element.MoviesCount);

                    builder.Compute();

                    if (OutPutMovies == null)
                    {
                        OutPutMovies = builder.OutPutMovies;
                    }
                    else
                    {
                        OutPutMovies.Items.AddRange(builder.OutPutMovies.Items);
                    }

                    // Removing picked movies by link stops later elements from choosing them again
                    // and keeps them out of the remainder appended below.
                    Args.InputMovies.Items.RemoveAll(a =>
                            OutPutMovies.Items.Any(b => a.Link == b.Link));
                });
            }

            // With no route, the output is only the movies left in the input.
            if (OutPutMovies == null)
                OutPutMovies = new MoviesRepository();
            OutPutMovies.Items.AddRange(Args.InputMovies.Items);
            return base.Compute();
        }

        public override MoviesToSuggestCompiler Inject(MoviesToSuggestCompiler injectable)
        {
            if (!injectable.HasOutPutMovies())
                return this;

            var skip = 0;
            OutPutMovies.Items.Select((m, i) => new { m, index = i }).ToList().ForEach(item =>
            {
                // Replaces positions 5, 10, 15 and so on with the injected movies in order until
                // those run out, and never replaces position 0; with 12 output movies and one
                // injected movie, only index 5 changes.
                if (item.index <= 0 || item.index % 5 != 0 || skip >= injectable.OutPutMovies.Items.Count)
                    return;
                OutPutMovies.ReplaceMovie(item.index, injectable.OutPutMovies.Items.ElementAt(skip));

                skip++;
            });

            return base.Inject(injectable);
        }
    }
}
