/*
 * Declares no members beyond the Actor it inherits from IActorLiked.
 */
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public interface IActorWithMovieLiked : IActorLiked
    {
    }
}
