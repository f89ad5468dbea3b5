/*
 * Only Id can be set here; every other member is a read: liked categories and tags by degree, the
 * user's movies (all or of one ElementLikedMovieType), the last movie link, favourite actors and
 * past suggestions by link.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// What the suggestion engine reads of a user.
    /// </summary>
    public interface IUserSuggestable
    {
        string Id { get; set; }
        bool AreadySuggested(string link);
        IElementsSystemLiked GetCategoriesLiked();
        IElementsSystemLiked GetTagsLiked();
        bool HasMovies();
        string GetLastMovieLink();
        IList<IMovieLikable> GetMovies();
        IList<IMovieLikable> GetMovies(ElementLikedMovieType type);
        IEnumerable<IActorLiked> GetFavoritesActors();
    }
}
