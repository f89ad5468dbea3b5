/*
 * Turns a computed movie repository into a stored suggestion list for a user. The constructor
 * starts a fresh record that reuses the existing record's id, Build appends each movie link marked
 * as not yet suggested, and Persist saves the record, so Build must run before Persist.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Linq;

namespace Common.Suggestions.Movies
{
    public class MoviesToSuggestBuilder
    {
        private readonly IMoviesRepository _outputMovies;
        private readonly IUserSuggestable _user;
        private readonly IMoviesToSuggest _movies;
        public MoviesToSuggestBuilder(IMoviesRepository outputMovies,IUserSuggestable user, IMoviesToSuggest movies)
        {
            _outputMovies = outputMovies;
            _user = user;
            _movies = new MoviesToSuggest
            {
                Id = movies?.Id,
                UserId = _user.Id
            };
        }

        public void Build()
        {
            _outputMovies.Items.ForEach(item=> _movies.Items.Add(new MoviesToSuggestItem{Link = item.Link, Suggested = false}));
        }

        public void Persist()
        {
            // Nothing is saved when Build added no links.
            if (_movies != null && _movies.Items.Any())
            {
                _movies.LockCompile();
                MongoContext.Instance.MoviesToSuggest.Update(_movies as MoviesToSuggest);
            }
        }
    }
}
