/*
 * Integration tests for the collection factories reached through MongoContext.Instance: series,
 * news, trailers, projected movies, rooms, tag questions, commentators, contribution providers,
 * suggestion lists and category summaries. Rows written by other tests share the same context, so
 * each test keys its rows with Unique.Name and relies on every call giving a value not stored
 * before. Counts are checked against a count taken just before the test writes. Within a test the
 * steps build on each other, each assert reading what an earlier add or update left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Questions;
using Xunit;

namespace Common.Tests.Datas
{
    public class CineDataStoreTests
    {
        /// <summary>
        /// Each access returns MongoContext.Instance, the same context for every test.
        /// </summary>
        private static MongoContext Db => MongoContext.Instance;

        [Fact]
        public void SeriesAreFoundByUrlNameAndSeasonWithTheirPeople()
        {
            var name = Unique.Name("Série ");
            var series = new Series
            {
                Link = Unique.Name("/series/"), Name = name, Seasons = { new Season { Link = Unique.Name("/season/"), Name = "Saison 1" } },
                Actors = { new Actor { FullName = "A" } }, Writers = { new Writer { FullName = "W" } }, Producers = { new Producer { FullName = "P" } },
                Directors = { new Director { FullName = "D" } }, Creators = { new Creator { FullName = "C" } }
            };
            // The count is taken before the add, so the check is one more series than before, not
            // an absolute total.
            var count = Db.SeriesFactory.GetSeriesCount();
            Db.SeriesFactory.Add(series);

            Assert.Equal(count + 1, Db.SeriesFactory.GetSeriesCount());
            Assert.Equal(name, Db.SeriesFactory.GetSeriesByUrl(series.Link).Name);
            // The lookup matches with the name upper-cased, so series names match without regard
            // to case.
            Assert.Equal(series.Link, Db.SeriesFactory.GetSeriesByName(name.ToUpper()).Link);
            Assert.Equal("Saison 1", Db.SeriesFactory.GetSeasonByUrl(series.Seasons[0].Link).Name);
            // Each people list, read by series name, comes back with exactly the one person
            // stored.
            Assert.Equal("A", Db.SeriesFactory.GetActors(name).Single().FullName);
            Assert.Equal("W", Db.SeriesFactory.GetWriters(name).Single().FullName);
            Assert.Equal("P", Db.SeriesFactory.GetProducers(name).Single().FullName);
            Assert.Equal("D", Db.SeriesFactory.GetDirectors(name).Single().FullName);
            Assert.Equal("C", Db.SeriesFactory.GetCreators(name).Single().FullName);
            // For a series name with nothing stored, GetWriters gives null rather than an empty
            // list.
            Assert.Null(Db.SeriesFactory.GetWriters(Unique.Name("none")));
            series.Format = "26 min";
            // The new Format is seen on the next read by link.
            Db.SeriesFactory.Update(series);
            Assert.Equal("26 min", Db.SeriesFactory.GetSeriesByUrl(series.Link).Format);
            // A series with only a link is stored first, so the listing also runs over a row whose
            // Name is null; the named series must still appear exactly once.
            Db.SeriesFactory.Add(new Series { Link = Unique.Name("/series/") });
            Assert.Single(Db.SeriesFactory.GetSeriesWithMultiWordsName(), a => a.Link == series.Link);
        }

        /// <summary>
        /// Builds a news item with a given link, an age in hours and a title; the content and the
        /// single image are fixed.
        /// </summary>
        private static News News(string link, int hoursAgo, string title = "Titre") =>
            new News { Link = link, Title = title, Content = "Contenu", Date = DateTime.Now.AddHours(-hoursAgo), Images = { "i.jpg" } };

        [Fact]
        public void NewsAreUpsertedByLinkCappedAtFiftyAndListedNewestFirst()
        {
            var first = News(Unique.Name("/news/"), 5);
            Db.NewsCollectionFactory.AddNews(new List<News> { first, News(Unique.Name("/news/"), 1) });
            // The same link is added again with a new title: Single then finds one stored row for
            // that link, carrying the new title, so an add updates by link.
            Db.NewsCollectionFactory.AddNews(new List<News> { News(first.Link, 5, "Nouveau titre") });
            Assert.Equal("Nouveau titre", Db.NewsCollectionFactory.GetItems().Single(a => a.Link == first.Link).Title);

            // 49 news items dated 1 to 49 hours ago, so the list many is ordered newest first.
            var many = Enumerable.Range(1, 49).Select(i => News(Unique.Name("/news/"), i)).ToList();
            Db.NewsCollectionFactory.AddNews(many);
            var stored = Db.NewsCollectionFactory.GetNews(0, -1);
            // The whole stored list equals these 49 in the same order; the two news items added
            // earlier are not in it.
            Assert.Equal(many.Select(a => a.Link), stored.Select(a => a.Link));
            // GetNews(2, 3) gives many[2] to many[4], the items 3, 4 and 5 hours old, so the first
            // argument skips and the second takes.
            Assert.Equal(many.Skip(2).Take(3).Select(a => a.Link), Db.NewsCollectionFactory.GetNews(2, 3).Select(a => a.Link));
        }

        [Fact]
        public void TrailersProjectedMoviesAndRoomsAreStoredOncePerKey()
        {
            var title = Unique.Name("Bande-annonce ");
            Db.TrailerCollectionFactory.AddTrailers(new List<Trailer> { new Trailer { Video = new Video { Title = title }, Date = DateTime.Now.AddYears(1) }, new Trailer() });
            // The title is added a second time, dated two years ahead: GetTrailers(0, 1) returns
            // this titled trailer first, and GetItems holds only one trailer with the title.
            Db.TrailerCollectionFactory.AddTrailers(new List<Trailer> { new Trailer { Video = new Video { Title = title }, Date = DateTime.Now.AddYears(2) } });
            Assert.Equal(title, Db.TrailerCollectionFactory.GetTrailers(0, 1).Single().Video.Title);
            Assert.Single(Db.TrailerCollectionFactory.GetItems(), a => a.Video?.Title == title);

            var links = new List<string> { Unique.Name("/film/"), Unique.Name("/film/") };
            // A first list for the group, holding "old".
            Db.ProjectedMovies.AddMovies(MovieProjectedType.MostConsulted, new List<ProjectedMovie> { new ProjectedMovie { Link = "old", Type = MovieProjectedType.MostConsulted } });
            // Adding to the same group again replaces its list: "old" is gone and the links come
            // back in the order given.
            Db.ProjectedMovies.AddMovies(MovieProjectedType.MostConsulted, links.Select(a => new ProjectedMovie { Link = a, Type = MovieProjectedType.MostConsulted }).ToList());
            Assert.Equal(links, Db.ProjectedMovies.GetLinkMovies(MovieProjectedType.MostConsulted));
            // GetMovies(type, 1, 1) skips one and takes one, which gives the second link.
            Assert.Equal(links.Skip(1), Db.ProjectedMovies.GetMovies(MovieProjectedType.MostConsulted, 1, 1).Select(a => a.Link));

            var room = new ProjectingRoom { Name = Unique.Name("Salle "), Address = "1 rue" };
            Db.ProjectionRoom.AddProjectionRoom(room);
            // A second room with the same name: GetRooms(0, -1) below still finds one room with
            // that name, and its address is the updated one.
            Db.ProjectionRoom.AddProjectionRoom(new ProjectingRoom { Name = room.Name, Address = "doublon" });
            room.Address = "2 rue";
            Db.ProjectionRoom.UpdateProjectionRoom(room);
            Assert.Equal("2 rue", Db.ProjectionRoom.GetRoom(room.Name).Address);
            // Names that match no room are skipped, not returned as null.
            Assert.Equal(new[] { room.Name }, Db.ProjectionRoom.GetRooms(new List<string> { room.Name, "none" }).Select(a => a.Name));
            Assert.Single(Db.ProjectionRoom.GetRooms(0, -1), a => a.Name == room.Name);
        }

        [Fact]
        public void QuestionsKeepTheirQueryAndPosition()
        {
            var questions = Db.QuestionTagMoviesCollectionFactory;
            var element = Unique.Name("tag");
            var question = questions.AddItem(new QuestionOnTagMovies { Element = element, Query = "Aimez-vous ?", Popularity = long.MaxValue - 1 });
            // A second question on the same Element returns the stored one: it keeps the first
            // Query and takes the new Popularity.
            question = questions.AddItem(new QuestionOnTagMovies { Element = element, Query = "autre", Popularity = long.MaxValue, Samples = { new Cinema() } });
            Assert.Equal(("Aimez-vous ?", long.MaxValue), (question.Query, question.Popularity));

            var withoutQuery = questions.AddItem(new QuestionOnTagMovies { Element = Unique.Name("tag"), Popularity = long.MaxValue });
            // GetItemsWithoutQuery(0, 1) returns the question with no query whose Popularity is
            // long.MaxValue.
            Assert.Equal(withoutQuery.Id, questions.GetItemsWithoutQuery(0, 1).Single().Id);
            questions.UpdateQuery(withoutQuery.Id, "Et ça ?");
            // Once it has a query, the question no longer appears among the questions without one.
            Assert.DoesNotContain(questions.GetItemsWithoutQuery(0, 1000), a => a.Id == withoutQuery.Id);

            // Positions -2 and -1 make GetItems(0, 2) return these two questions first, the one at
            // -2 before the one at -1.
            questions.UpdatePositionQueries(new List<QuestionOnTagMovies> { new QuestionOnTagMovies { Id = question.Id, Position = -2 }, new QuestionOnTagMovies { Id = withoutQuery.Id, Position = -1 } });
            Assert.Equal(new[] { question.Id, withoutQuery.Id }, questions.GetItems(0, 2).Select(a => a.Id));
            // The first item from GetItemsWithoutSamples carries an empty Samples list.
            Assert.Empty(questions.GetItemsWithoutSamples(0, 1).Single().Samples);
            questions.Delete(question.Id);
            Assert.Null(questions.GetItem(question.Id));
        }

        [Fact]
        public void CommentatorsAreUpdatedByLink()
        {
            var link = Unique.Name("/critic/");
            Db.CommentatorCollectionFactory.Add(new List<Commentator> { new Commentator { Link = link, FullName = "Critique" } });
            // Adding the same link again, now with critics, leaves one commentator with that link,
            // holding the new critic.
            Db.CommentatorCollectionFactory.Add(new List<Commentator> { new Commentator { Link = link, FullName = "Critique", Critics = new List<EntityCritics> { new EntityCritics { MovieLink = "/film/1" } } } });

            var stored = Db.CommentatorCollectionFactory.GetItems().Where(a => a.Link == link).ToList();
            Assert.Equal("/film/1", stored.Single().Critics.Single().MovieLink);
        }

        [Fact]
        public void ContributionProviderCategoriesAreEditedInPlace()
        {
            var factory = Db.ContributionMoviesProviderCollectionFactory;
            var provider = Unique.Name("Site");
            factory.Add(new ContributionMoviesProvider { Name = provider });
            var movie = new ContributionMoviesItem { Name = "Le Film", Year = "2019" };
            // The provider is found by its name upper-cased; the returned category's Id is used
            // below.
            var noir = factory.AddCategory(provider.ToUpper(), new ContributionMoviesCategory { Name = "Film Noir", Movies = new List<ContributionMoviesItem> { movie } });
            factory.AddCategory(provider, new ContributionMoviesCategory { Name = "Polar", Movies = new List<ContributionMoviesItem> { movie } });
            // Adding a category name already stored under the provider returns a category whose Id
            // is Guid.Empty.
            Assert.Equal(Guid.Empty, factory.AddCategory(provider, new ContributionMoviesCategory { Name = "Polar" }).Id);

            Assert.Equal(new[] { "Le Film" }, factory.GetMovies(noir.Id).Select(a => a.Name));
            // Lists the category names holding a movie of that name and year; "LE FILM" matches
            // "Le Film", while the year 2020 matches nothing.
            Assert.Equal(new[] { "Film Noir", "Polar" }, factory.GetTagsByProviders("LE FILM", "2019").OrderBy(a => a));
            Assert.Empty(factory.GetTagsByProviders("Le Film", "2020"));
            // With no arguments, the result is one comma-joined string in which the names are
            // lower-cased.
            Assert.Contains("film noir", factory.GetTagsByProviders().Split(','));

            // An update by Id replaces the category's movie list.
            factory.UpdateCategory(provider, new ContributionMoviesCategory { Id = noir.Id, Name = "Film Noir", Movies = new List<ContributionMoviesItem> { new ContributionMoviesItem { Name = "Autre", Year = "2001" } } });
            Assert.Equal(new[] { "Autre" }, factory.GetMovies(noir.Id).Select(a => a.Name));
            // Adding and removing an extra name match the category name without regard to case.
            factory.AddExtraNameToCategory(provider, "film noir", "noir");
            Assert.Equal(new[] { "noir" }, factory.GetProvider(provider).Categories.Single(a => a.Name == "Film Noir").ExtraNames);
            factory.RemoveExtraNameFromeCategory(provider, "FILM NOIR", "noir");
            Assert.Empty(factory.GetProvider(provider).Categories.Single(a => a.Name == "Film Noir").ExtraNames);
            // A category stored with no movie list can still take an extra name.
            factory.AddCategory(provider, new ContributionMoviesCategory { Name = "Sans Film" });
            factory.AddExtraNameToCategory(provider, "sans film", "vide");
            Assert.Equal(new[] { "vide" }, factory.GetProvider(provider).Categories.Single(a => a.Name == "Sans Film").ExtraNames);

            // Once the category is deleted, GetMovies for its Id gives null, and the other two
            // categories stay in the order they were added.
            factory.DeleteCategory(provider, "Film Noir");
            Assert.Null(factory.GetMovies(noir.Id));
            Assert.Equal(new[] { "Polar", "Sans Film" }, factory.GetProvider(provider).Categories.Select(a => a.Name));
        }

        [Fact]
        public void MoviesToSuggestAreKeptOnePerUser()
        {
            var factory = Db.MoviesToSuggest;
            var user = Unique.Name("user");
            // Thirteen items, where the first twelve are marked as suggested and the last is not.
            var items = Enumerable.Range(0, 13).Select(i => new MoviesToSuggestItem { Link = "/film/" + i, Suggested = i < 12 }).ToList();
            factory.AddMovies(new List<MoviesToSuggest> { new MoviesToSuggest { UserId = user, Items = items.Take(11).ToList() } });
            // With eleven items, all of them suggested, the state is not ready; with all thirteen
            // it becomes ready.
            Assert.False(factory.ReadyToSetupCompilableState(user));
            // A second list for the same user replaces the first: one record stays per UserId.
            factory.AddMovies(new List<MoviesToSuggest> { new MoviesToSuggest { UserId = user, Items = items } });
            Assert.True(factory.ReadyToSetupCompilableState(user));
            Assert.Single(factory.GetItems(), a => a.UserId == user);

            // A stored list starts with ToCompile false, and SetUpToCompile turns it on.
            Assert.False(factory.GetMoviesToSuggest(user).ToCompute());
            factory.SetUpToCompile(user);
            Assert.True(factory.GetMoviesToSuggest(user).ToCompute());

            var unknown = Unique.Name("user");
            // For a user with no stored list, SetUpToCompile leaves nothing to compute, and
            // GetMoviesToSuggest still returns an object rather than null.
            factory.SetUpToCompile(unknown);
            Assert.False(factory.GetMoviesToSuggest(unknown).ToCompute());
            var other = Unique.Name("user");
            Assert.False(factory.ReadyToSetupCompilableState(other));
            Assert.NotNull(factory.GetMoviesToSuggest(other));
        }

        [Fact]
        public void GenericCallsCountGetRemoveAndUpdateStoredItems()
        {
            var categories = Db.CategoryResumFactory;
            var count = categories.GetCategoriesCount();
            var drame = new CategoryResum { Name = "Drame", ElementsNumber = 42 };
            var polar = new CategoryResum { Name = "Polar", ElementsNumber = 5 };
            // Add fills each item's Id, which GetItem reads back below.
            categories.Add(new List<CategoryResum> { drame, polar });
            Assert.Equal(count + 2, categories.GetCategoriesCount());
            // ToString gives the name and the element count joined by " - ".
            Assert.Equal("Drame - 42", categories.GetItem(drame.Id).ToString());

            drame.ElementsNumber = 43;
            polar.ElementsNumber = 6;
            // Update takes a list and writes each item back under its Id.
            categories.Update(new List<CategoryResum> { drame, polar });
            Assert.Equal(new long[] { 43, 6 }, new[] { categories.GetItem(drame.Id).ElementsNumber, categories.GetItem(polar.Id).ElementsNumber });

            // After Remove, GetItem gives null and the count drops back by one.
            categories.Remove(drame);
            Assert.Null(categories.GetItem(drame.Id));
            Assert.Equal(count + 1, categories.GetCategoriesCount());
        }
    }
}
