/*
 * Tests UserNewsFactory, which turns a news list, a user's likes and the movies now showing into
 * an introductory text and a ranked list of news with levels. Compute must run before Text and
 * UserNews are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ENews;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Xunit;

namespace Common.Tests.ENews
{
    public class UserNewsFactoryTests
    {
        private static News News(string link, string title, int hoursAgo = 1) =>
            new News { Link = link, Title = title, Date = DateTime.Now.AddHours(-hoursAgo) };

        /// <summary>
        /// Each digest text is expected to open with one of these phrases.
        /// </summary>
        private static readonly string[] Intros = { "Aujourd'hui dans l'actu,", "Dans les news d'aujourd'hui,", "Dans les top d'aujourd'hui," };

        [Fact]
        public void DigestNamesEachLikedSubjectOnceAndOrdersNewsByMatch()
        {
            var user = new UserConversations();
            // The liked movie Dune, the actor Zendaya from a showing movie and the liked tag
            // espionnage are the three subjects the news can match.
            user.Movies.Elements.Add(new MovieLiked { Movie = new FilmBase { Name = "Dune" }, Degree = 5, Pattern = ElementLikedMovieType.AlreadySeenAndLiked.ToString() });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "espionnage", Degree = 5 });
            var showing = new List<Cinema> { new Cinema { Name = "Challengers", Actors = { new Actor { FullName = "Zendaya" } } } };
            var news = new List<News>
            {
                News("old", "Dune revient", 30), News("none", "Rien à voir"), News("dune", "Dune 3 annoncé"),
                News("zendaya", "Zendaya en vacances"), News("dune-again", "Dune bat des records"), News("spy", "Le retour de l'espionnage")
            };

            var factory = new UserNewsFactory(news, user, showing);
            factory.Compute();

            // Dune is named once, even though three news titles mention it.
            Assert.Contains(Intros, intro => factory.Text.StartsWith(intro + " on parle de 'Dune'. "));
            Assert.EndsWith("on parle de 'Dune'. On parle aussi 'Zendaya' qui a joué dans le film Challengers. " +
                            "On évoque le thème de 'espionnage' (un de vos thèmes favoris). \n Et d'autres news qui peuvent vous intéresser.", factory.Text);
            // The fresh "dune" news ranks first with level 4, zendaya follows with 3, and
            // "dune-again" comes next with level 0 yet before "spy" with 2. The 30-hour-old Dune
            // news gets level 0 and ends up with the unmatched news.
            Assert.Equal(new[] { "dune", "zendaya", "dune-again", "spy", "old", "none" }, factory.UserNews.Select(a => a.News.Link));
            Assert.Equal(new[] { 4, 3, 0, 2, 0, 0 }, factory.UserNews.Select(a => a.Level));
        }

        [Fact]
        public void DigestWithoutMatchSaysSo()
        {
            // No showing list is passed, and the user has no likes.
            var factory = new UserNewsFactory(new List<News> { News("none", "Rien à voir") }, new UserConversations());
            factory.Compute();

            Assert.Equal("Voici quelques news qui vont vous intéresser!", factory.Text);
            Assert.Equal(new[] { "none" }, factory.UserNews.Select(a => a.News.Link));
        }
    }
}
