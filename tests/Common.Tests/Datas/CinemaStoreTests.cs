/*
 * Tests the cinema collection factory against the shared MongoContext store. The tests cover
 * upserts keyed by link, edits, tag changes, deletion, filtered and cached queries after
 * RepositoryUpdater.Update, and ordering by tag count. Movie builds the test documents. Every test
 * shares one store with other runs, so each one uses Unique names, categories and tags, and checks
 * only its own links or filters the results down to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Xunit;

namespace Common.Tests.Datas
{
    public class CinemaStoreTests
    {
        private static readonly Common.Datas.CollectionFactories.Cinemas.CinemaCollectionFactory Factory = MongoContext.Instance.CinemaFactory;

        /// <summary>
        /// Builds a fully filled Cinema with a link that is unique per call and a release date
        /// daysAgo days before now. SeanceNumber is 10 - daysAgo, so daysAgo 3 gives 7. ExtraNames
        /// holds the name and the name plus " extra", which the name lookup test relies on. The
        /// actor link is "/person/" followed by the actor name.
        /// </summary>
        internal static Cinema Movie(string name, string category, string tag, int daysAgo, double note = 3, string actor = "Nobody")
        {
            return new Cinema
            {
                Link = Unique.Name("/film/"), Name = name, ReleaseDate = DateTime.Now.AddDays(-daysAgo), SpectatorNote = note,
                SeanceNumber = 10 - daysAgo, ExtraNames = { name, name + " extra" }, Categories = { new CategoryBase { Name = category } },
                Tags = { tag }, Actors = { new Actor { FullName = actor, Link = "/person/" + actor } },
                Photos = { new Photo { Image = "http://img.test/" + name + ".jpg" } }
            };
        }

        [Fact]
        public void AddUpsertsByLinkAndTheStoredMovieIsEditedAndDeleted()
        {
            var movie = Movie("Upserted", "drame", "famille", 3);
            Factory.Add(movie);
            // A second Add with the same Link but a new name and SeanceNumber. The assertions
            // below expect one document for that link, showing the new values and an Id equal to
            // movie.Id.
            Factory.Add(new Cinema { Link = movie.Link, Name = "Renamed", SeanceNumber = 7, ReleaseDate = movie.ReleaseDate });

            Assert.Single(Factory.GetItems(), a => a.Link == movie.Link);
            Assert.Equal("Renamed", Factory.GetCinemaByUrl(movie.Link).Name);
            var minimized = Factory.GetMinimizedMovies().Single(a => a.Link == movie.Link);
            Assert.Equal(("Renamed", 7, movie.Id), (minimized.Name, minimized.SeanceNumber, minimized.Id));
            // Compared in UTC with a 1 ms tolerance, because BSON stores dates in UTC at
            // millisecond precision.
            Assert.Equal(movie.ReleaseDate.ToUniversalTime(), minimized.ReleaseDate, TimeSpan.FromMilliseconds(1));

            // Adding "noir" after "Noir" must leave one tag, "Noir": the duplicate check ignores
            // case and keeps the first spelling.
            Factory.AddMovieTag(movie.Link, "Noir");
            Factory.AddMovieTag(movie.Link, "noir");
            Assert.Equal(new[] { "Noir" }, Factory.GetCinemaByUrl(movie.Link).Tags);
            Factory.RemoveMovieTag(movie.Link, "Noir");
            Assert.Empty(Factory.GetCinemaByUrl(movie.Link).Tags);

            Factory.DeleteCinemasByUrls(new List<string> { movie.Link });
            Assert.Null(Factory.GetCinemaByUrl(movie.Link));
        }

        [Fact]
        public void CachedQueriesSeeTheStoredMoviesAfterAnUpdate()
        {
            // A unique category and tag limit the filter results to the three movies of this test.
            var category = Unique.Name("genre");
            var tag = Unique.Name("tag");
            var recent = Movie(Unique.Name("Recent"), category, tag, 2, 4.5, "Anna Lumière");
            var older = Movie(Unique.Name("Older"), category, "other", 20, 2.5);
            var projected = Movie(Unique.Name("Projected"), "comédie", tag, 100);
            new[] { recent, older, projected }.ToList().ForEach(Factory.Add);
            // The queries below are expected to see the three movies only once this update has
            // run.
            RepositoryUpdater.Update();

            // The category is always passed uppercased with a trailing space, so the category
            // match must trim and ignore case. A null participant becomes a null list rather than
            // an empty one.
            List<Cinema> Filter(List<string> tags, DateTime start, DateTime end, string participant, NoteArgumentEnity note) =>
                Factory.GetMoviesByFilterArgs(new List<string> { category.ToUpper() + " " }, tags, start, end,
                    participant == null ? null : new List<string> { participant }, note);

            // DateTime.MinValue for both ends applies no date filter. The two movies of the
            // category come back in the order recent, older, and projected is left out by its
            // category.
            Assert.Equal(new[] { recent.Link, older.Link }, Filter(null, DateTime.MinValue, DateTime.MinValue, null, null).Select(a => a.Link));
            Assert.Equal(new[] { recent.Link }, Filter(new List<string> { tag }, DateTime.MinValue, DateTime.MinValue, null, null).Select(a => a.Link));
            // A window from 30 to 10 days ago keeps only older, released 20 days ago.
            Assert.Equal(new[] { older.Link }, Filter(null, DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-10), null, null).Select(a => a.Link));
            // Note 4 with Equal matches recent, whose note is 4.5. Older, at 2.5, does not match.
            Assert.Equal(new[] { recent.Link }, Filter(null, DateTime.MinValue, DateTime.MinValue, null, new NoteArgumentEnity { Note = 4, Operator = NoteOperatorEnum.Equal }).Select(a => a.Link));
            // LessThan 3 keeps older (2.5) and rejects recent (4.5).
            Assert.Equal(new[] { older.Link }, Filter(null, DateTime.MinValue, DateTime.MinValue, null, new NoteArgumentEnity { Note = 3, Operator = NoteOperatorEnum.LessThan }).Select(a => a.Link));
            // The participant is given in lowercase and still matches "Anna Lumière".
            Assert.Equal(new[] { recent.Link }, Filter(null, DateTime.MinValue, DateTime.MinValue, "anna lumière", null).Select(a => a.Link));
            // The Photo of a filtered result is the Image of the movie's first photo.
            Assert.Equal(recent.Photos[0].Image, Filter(null, DateTime.MinValue, DateTime.MinValue, "anna lumière", null)[0].Photo);

            // The name lookup matches an extra name, here given uppercased.
            Assert.Equal(new[] { older.Link }, Factory.GetCinemasByName(older.Name.ToUpper() + " EXTRA").Select(a => a.Link));
            // The order is set by the test, because the category query's own order is not
            // asserted.
            Assert.Equal(new[] { recent.Link, older.Link }, Factory.GetCinemaByCategory(new List<string> { " " + category }).OrderByDescending(a => a.ReleaseDate).Select(a => a.Link));
            // Recent, at 2 days ago, falls in the 3-day window. The check by name drops the other
            // movies in the shared store.
            Assert.Equal(new[] { recent.Link }, Factory.GetProjectedMovies(DateTime.Now.AddDays(-3), DateTime.Now, 0, 1000).Where(a => a.Name == recent.Name).Select(a => a.Link));

            // Registers two movies as projected this week. One link has no stored movie, and
            // GetMoviesProjectedThisWeek is expected to return only the stored one.
            MongoContext.Instance.ProjectedMovies.AddMovies(MovieProjectedType.ThisWeek, new List<ProjectedMovie>
            {
                new ProjectedMovie { Link = projected.Link, Type = MovieProjectedType.ThisWeek },
                new ProjectedMovie { Link = "/film/not-cached", Type = MovieProjectedType.ThisWeek }
            });
            Assert.Equal(new[] { projected.Link }, Factory.GetMoviesProjectedThisWeek().Select(a => a.Link));
        }

        [Fact]
        public void MoviesWithTheFewestTagsComeFirst()
        {
            // The counts 3, 1 and 2 give movies with that many tags: t0 plus count - 1 more.
            var movies = new[] { 3, 1, 2 }.Select(count =>
            {
                var movie = Movie(Unique.Name("Tagged"), "drame", "t0", 4);
                movie.Tags.AddRange(Enumerable.Range(1, count - 1).Select(i => "t" + i));
                Factory.Add(movie);
                return movie.Link;
            }).ToList();
            RepositoryUpdater.Update();

            // Fewest tags first: movies[1] has 1 tag, movies[2] has 2 and movies[0] has 3. Where
            // keeps only this test's links.
            Assert.Equal(new[] { movies[1], movies[2], movies[0] }, Factory.GetMoviesByLessTags(0, int.MaxValue).Select(a => a.Link).Where(movies.Contains));
        }
    }
}
