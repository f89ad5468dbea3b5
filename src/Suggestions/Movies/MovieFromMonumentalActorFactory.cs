/*
 * Keeps the user passed to its constructor in a read-only field; Build returns without changing
 * any state.
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MovieFromMonumentalActorFactory
    {
        private readonly IUserSuggestable _user;

        public MovieFromMonumentalActorFactory(IUserSuggestable user)
        {
            _user = user;
        }

        public void Build()
        {
        }
    }
}
