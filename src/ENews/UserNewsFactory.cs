/*
 * Builds a short French news summary for one user, together with the list of news to show. Compute
 * walks each news item from the last day and matches it against the user's liked movies (degree
 * above 3), the lead actors of the supplied cinemas, liked persons (degree above 3) and liked
 * movie tags (degree above 4). Each match either appends a sentence built by a factory from
 * UserNewsSentenceFabric or only marks the item, and adds the item to UserNews. Unmatched news are
 * appended after that, and the text then gets an intro and a closing line. Text is shared state
 * that the sentence factories read to avoid repeats and to pick their wording.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.ENews
{
    public class UserNewsFactory
    {
        private readonly IList<UserNewsTracked> _news;
        private readonly UserConversations _user;
        private readonly IList<Cinema> _movies;
        /// <summary>
        /// Sentences are appended only while Text is shorter than this. The check runs before a
        /// sentence is added, so the final text can exceed the limit.
        /// </summary>
        private const int maxlengthText = 180;
        private readonly string intro;
        public IList<UserNewsTracked> UserNews { get; private set; }
        public string Text { get; private set; } = "";

        private UserNewsFactory()
        {
            // Picks one of the ;-separated openers at random, once per instance.
            intro = Utility.GetRndStr("Aujourd'hui dans l'actu, ; Dans les news d'aujourd'hui, ; Dans les top d'aujourd'hui, ",";");
            UserNews = new List<UserNewsTracked>();
        }

        public UserNewsFactory(IEnumerable<News> news, UserConversations user) : this()
        {
            _news = news.Select(a => new UserNewsTracked(a)).ToList();
            _user = user;
        }

        public UserNewsFactory(IEnumerable<News> news, UserConversations user, List<Cinema> movies) : this(news, user)
        {
            _movies = movies;
        }

        /// <summary>
        /// Passes the current Text so the factory can detect repeats. The news is added to UserNews
        /// even when the factory writes nothing.
        /// </summary>
        private void Compute(UserNewsSentenceType type , UserNewsTracked news, object model)
        {
            var factory = UserNewsSentenceFabric.Instance.Get(type, news, model, Text);
            factory.Buid();
            Text += factory.TextBuild;
            Add(news);
        }

        public void Compute()
        {
            // Only news dated within the 24 hours before now are matched. Older news are still
            // appended at the end, unmarked.
            _news.Where(a => a.News.Date > DateTime.Now.AddDays(-1)).ForEach(news =>
            {
                var checker = new UserNewsChecker(news);
                _user.Movies.Elements.OrderByDescending(a => a.Degree).Where(a => a.Degree > 3).ForEach(movie =>
                {
                    if (checker.IsCheck(movie.Movie.Name) && Text.Length < maxlengthText)
                    {
                        this.Compute(UserNewsSentenceType.Movie, news, movie);
                    }
                });
                (_movies ?? Enumerable.Empty<Cinema>()).Where(a => a.Actors.Any()).ForEach(movie =>
                {
                    if (checker.IsCheck(movie.Actors[0].FullName) && Text.Length < maxlengthText)
                    {
                        this.Compute(UserNewsSentenceType.CinemaActor, news, movie);
                    }
                });
                if (_user.Persons != null)
                {
                    _user.Persons.Elements.Where(a => a.Degree > 3).ForEach(person =>
                    {
                        if (checker.IsCheck(person.FullName))
                        {
                            // Liked persons only mark the news at level 1; they add no sentence
                            // and ignore the length limit.
                            news.Mark(1);
                            Add(news);
                        }
                    });
                }
                _user.TagsLikedForMovies.Elements.OrderByDescending(a => a.Degree).Where(a => a.Degree > 4).ForEach(tag =>
                {
                    if (checker.IsCheck(tag.Name) && Text.Length < maxlengthText)
                    {
                        this.Compute(UserNewsSentenceType.Tag, news, tag);
                    }
                });
            });
            // Appends every news item not already picked, deduplicated by Link, so matched news
            // come first in UserNews.
            _news.ExceptBy(UserNews, e => e.News.Link).ForEach(Add);

            if (string.IsNullOrEmpty(Text))
            {
                Text = "Voici quelques news qui vont vous intéresser!";
            }else
            {
                Text = intro + Text + "\n Et d'autres news qui peuvent vous intéresser.";
            }
            Text = Utility.RemoveBlankSpace(Text);
        }

        private void Add(UserNewsTracked news)
        {
            // Keeps UserNews free of duplicate links, because one news item can match several
            // movies, actors or tags.
            if (UserNews.All(a => a.News.Link != news.News.Link))
            {
                UserNews.Add(news);
            }
        }  
    }
}
