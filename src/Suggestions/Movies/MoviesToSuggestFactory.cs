using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    /// <summary>
    /// Builds the user's suggestion list, either freshly computed or reloaded from the stored
    /// links. Movies already seen are removed afterwards.
    /// </summary>
    public class MoviesToSuggestFactory
    {
        private IMoviesRepository _outPutMovies;
        private readonly MoviesToSuggestArgs _args;
        private IMoviesToSuggest _moviesToSuggest;
        public IMoviesRepository OutPutMovies => _outPutMovies;

        public MoviesToSuggestFactory(MoviesToSuggestArgs args)
        {
            _args = args;
            // The stored list is loaded once, here, and may be null.
            _moviesToSuggest = MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(_args.User.Id);
        }

        public void Build()
        {
            // The catalogue as it was before the compilers, which remove the movies they pick.
            var catalogue = _args.InputMovies.Items.ToList();
            // The by-tags result is computed first, and the by-favourite-actors result is injected
            // into it.
            var compiler = Compiler.MoviesToSuggestCompilerFabric.Instance
                .Get(MoviesToSuggestCompilerType.ByTags, _args)
                .Compute()
                .Inject(Compiler.MoviesToSuggestCompilerFabric.Instance
                    .Get(MoviesToSuggestCompilerType.ByFavoritesActors, _args)
                    .Compute());

            //Set output movies
            if (compiler.HasOutPutMovies())
            {
                _outPutMovies = compiler.OutPutMovies;
            }
            if (_outPutMovies == null)
            {
                // Falls back to the whole input catalogue when the compilers give nothing.
                _outPutMovies = _args.InputMovies;
            }

            // Recompute when nothing is stored (no entry or no items) or the stored list asks for it.
            if (_moviesToSuggest == null || !_moviesToSuggest.Items.Any() || _moviesToSuggest.ToCompute())
            {
                //Build
                if (_outPutMovies != null)
                {
                    BuildMoviesToSuggest();
                }
            }
            else
            {
                // The stored links replace the compiled list. Stored links that are not in the
                // input catalogue are skipped. Stored order is kept. When none is in the catalogue,
                // the output stays as computed above and nothing is saved.
                ResetFromDatabase(catalogue);
            }
            // Runs on both paths. The list is persisted before this step, so the stored list can
            // still hold seen movies.
            RemoveMoviesAreadySeen();
        }

        private void BuildMoviesToSuggest()
        {
            var build = new MoviesToSuggestBuilder(_outPutMovies, _args.User, _moviesToSuggest);
            build.Build();
            build.Persist();
        }

        private void RemoveMoviesAreadySeen()
        {
            _outPutMovies?.Items.RemoveAll(a => _args.User.GetMovies().Any(b => a.Link == b.GetLink()));
        }

        private void ResetFromDatabase(List<IMovieSuggestable> catalogue)
        {
            IMoviesRepository stored = null;
            _moviesToSuggest.Items.ForEach(item =>
            {
                // Throws if the catalogue holds two movies with the same link.
                var movie = catalogue.SingleOrDefault(a => a.Link == item.Link);
                if (movie != null)
                {
                    if (stored == null)
                    {
                        stored = new MoviesRepository();
                    }
                    stored.Items.Add(movie);
                }
            });
            // The output is replaced only when a stored movie was found.
            if (stored != null)
            {
                _outPutMovies = stored;
            }
        }
    }
}
