/*
 * Maps each UserNewsSentenceType to a constructor for its sentence factory, all held in one shared
 * static instance. Get looks up the type and passes the model on, and each entry casts the model
 * with as to the type its factory expects.
 */
using Common.ENews;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;

namespace Common.ENews
{
    public class UserNewsSentenceFabric : Dictionary<UserNewsSentenceType, Func<UserNewsTracked, object, string, UserNewsSentenceFactory>>
    {
        public static UserNewsSentenceFabric Instance { get; } = new UserNewsSentenceFabric();
        private UserNewsSentenceFabric()
        {
            // For a model of any other type, as yields null.
            Add(UserNewsSentenceType.Movie, (newsTracked, model, text) => new UserNewsSentenceMovieFactory(newsTracked, model as MovieLiked, text));
            Add(UserNewsSentenceType.CinemaActor, (newsTracked, model, text) => new UserNewsSentenceCinemaActorFactory(newsTracked, model as Cinema, text));
            Add(UserNewsSentenceType.Tag, (newsTracked, model, text) => new UserNewsSentenceTagFactory(newsTracked, model as ElementLiked, text));
        }
        public UserNewsSentenceFactory Get(UserNewsSentenceType type, UserNewsTracked newsTracked, object model, string text)
        {
            // The indexer throws KeyNotFoundException for a type that has no entry.
            return this[type](newsTracked, model, text);
        }
    }

}
