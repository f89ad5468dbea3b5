/*
 * Serializable container whose only member is the favorite-movies subscription state, created
 * empty by the constructor.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Subscribtions
{
    [DataContract]
    public class SubscribtionSystem
    {
        public SubscribtionSystem()
        {
            FavoritesMovies = new FavoritesMoviesSubscribtion();
        }

        [DataMember]
        public FavoritesMoviesSubscribtion FavoritesMovies { get; set; }
    }
}
