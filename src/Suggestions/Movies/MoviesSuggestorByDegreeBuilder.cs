/*
 * Picks movies for one liked degree. The constructor drops movies already suggested to the user.
 * Compute gathers movies that share a liked category and adds those that share a liked tag not in
 * the discredit list. When the user has neither, it falls back to all remaining movies.
 * OutPutMovies is null until Compute runs.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MoviesSuggestorByDegreeBuilder
    {
        private readonly IMoviesRepository _inputMovies;
        private IMoviesRepository _outPutMovies;
        private readonly IUserSuggestable _user;
        private readonly int _degree;
        private readonly IEnumerable<string> _tagsToDiscredit;
        private readonly int _moviesCount;

        public IMoviesRepository OutPutMovies => _outPutMovies;

        public MoviesSuggestorByDegreeBuilder(IMoviesRepository movies, IUserSuggestable user, IEnumerable<string> tagsToDiscredit,int degree, int moviesCount)
        {
            _user = user;
            // The predicate receives each movie's link.
            _inputMovies = movies.GetMovies(a => !_user.AreadySuggested(a));
            _tagsToDiscredit = tagsToDiscredit;
            _degree = degree;
            _moviesCount = moviesCount;
        }

        public void Compute()
        {
            var categoriesLoved = _user.GetCategoriesLiked().GetElements(_degree);
            if (categoriesLoved.Any())
            {
                _outPutMovies = _inputMovies.GetMoviesWithThisCategories(categories => categoriesLoved.Any(b => categories.Any(c => c == b)));
            }

            var tagsLoved = _user.GetTagsLiked().GetElements(_degree, _tagsToDiscredit.ToList());
            if (tagsLoved.Any())
            {
                if (_outPutMovies != null)
                {
                    // AddRange changes the list made by the category filter, not the input
                    // repository.
                    _outPutMovies.Items.AddRange(
                        _inputMovies.GetMoviesWithThisTags(tags => tagsLoved.Any(b => tags.Any(c => c == b))).Items);
                }
                else
                {
                    _outPutMovies =
                        _inputMovies.GetMoviesWithThisTags(tags => tagsLoved.Any(b => tags.Any(c => c == b)));
                }
                // The cut to moviesCount happens only in this branch, so output built from
                // categories alone keeps every match.
                _outPutMovies = new MoviesRepository(_outPutMovies.Items.Take(_moviesCount));
            }
            if (!categoriesLoved.Any() && !tagsLoved.Any())
            {
                _outPutMovies = _inputMovies;
            }
        }
    }
}
