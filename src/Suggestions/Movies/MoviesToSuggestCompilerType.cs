/*
 * Two values, ByTags and ByFavoritesActors; ByTags is the default 0.
 */
namespace Common.Suggestions.Movies
{
    public enum MoviesToSuggestCompilerType
    {
        ByTags,
        ByFavoritesActors
    }
}
