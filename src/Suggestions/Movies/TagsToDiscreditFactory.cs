/*
 * Collects tags to keep out of suggestions: the tags of the user's last movie, plus tags seen more
 * than five times across the user's not-interested movies that are not among the tags the user
 * likes at degrees 5, 4 and 3.
 */
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;

namespace Common.Suggestions.Movies
{
    public class TagsToDiscreditFactory
    {
        //IN
        private readonly MoviesToSuggestArgs _args;

        //OUT
        public IEnumerable<string> Tags { get; private set; }

        private TagsToDiscreditFactory()
        {
            Tags = new List<string>();
        }

        public TagsToDiscreditFactory(MoviesToSuggestArgs args) : this()
        {
            _args = args;
        }

        public void Build()
        {
            // Tags stays empty when the user has no movies or the last movie is not in the input
            // catalogue.
            if (!_args.User.HasMovies() || !_args.InputMovies.HasMovie(_args.User.GetLastMovieLink())) {return;}

            var movieSuggest = _args.InputMovies.GetMovie(_args.User.GetLastMovieLink());

            var notInterestingUserMovies = _args.User.GetMovies(Common.SharedObject.Conversations.ElementLikedMovieType.NotInterested);

            var tagsbyMovies = _args.InputMovies.GetMovies(a=> notInterestingUserMovies.Any(b=> b.GetLink() == a)).GetTagsGroupedByMovies();
            
            var interestingTagsByMovies = _args.User.GetTagsLiked().GetElements(Utility.ConvertToList<int>("5,4,3"));

            // Example: a tag on six not-interested movies that the user does not like is kept,
            // while one on five is not.
            var tagsNotSuggestable = tagsbyMovies.Where(a => interestingTagsByMovies.All(b => b != a.Key)).ToDictionary(x=>x.Key,x=>x.Value).Where(a => a.Value > 5).Select(a=>a.Key);

            Tags = movieSuggest.GetTags().Union(tagsNotSuggestable);
        }

    }
}
