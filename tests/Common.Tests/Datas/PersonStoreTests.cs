/*
 * Tests the person collection factory together with the text person finder and the global
 * Searcher. Stored adds a person and returns the same instance, so setup can be written inline.
 * The tests check upsert by link, lookups by URL, name and missing photo, the PersonBase view, and
 * search over the stored movies and persons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Datas.CollectionFactories.Persons;
using Common.Repository;
using Common.Search;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Xunit;

namespace Common.Tests.Datas
{
    public class PersonStoreTests
    {
        private static readonly PersonCollectionFactory Factory = MongoContext.Instance.PersonFactory;

        // The person cache is filled once, on its first use: the searched person is stored before.
        private static readonly Person Searched = Stored(new Person { Link = Unique.Name("/person/"), FullName = Unique.Name("Zoé Searched ") });

        private static Person Stored(Person person)
        {
            Factory.AddPerson(person);
            return person;
        }

        [Fact]
        public void AddPersonUpsertsByLinkAndFindsByUrlNameAndPhoto()
        {
            var name = Unique.Name("Jean Dupont ");
            var person = Stored(new Person { Link = Unique.Name("/person/"), FullName = name, Photo = "p.jpg" });
            // The re-add uses the same link without a Photo. The assertions expect one record
            // whose Photo is null, so the upsert replaces the record instead of merging it.
            Stored(new Person { Link = person.Link, FullName = name });
            var big = Stored(new Person { Link = Unique.Name("/person/"), FullName = Unique.Name("Big "), Filmography = { new FilmographyItem(), new FilmographyItem() } });
            var small = Stored(new Person { Link = Unique.Name("/person/"), FullName = Unique.Name("Small "), Filmography = { new FilmographyItem() } });

            Assert.Single(Factory.GetItems(), a => a.Link == person.Link);
            Assert.Equal(person.Id, Factory.GetPersonByUrl(person.Link).Id);
            Assert.Null(Factory.GetPersonByUrl(person.Link).Photo);
            // The name lookup trims and ignores case: a padded, uppercased name still finds the
            // person.
            Assert.Equal(person.Link, Factory.GetPersonByName(" " + name.ToUpper() + " ").Link);
            // Two spellings of the same name yield a single person.
            Assert.Equal(new[] { person.Link }, Factory.GetPersonsByNames(new List<string> { name, name.ToUpper() }).Select(a => a.Link));
            var withoutPhoto = Factory.GetPersonsWithoutPhoto(0, 1000).Select(a => a.Link).ToList();
            // Big has two filmography items and small has one, so persons without a photo are
            // expected to be listed with the longer filmography first.
            Assert.True(withoutPhoto.IndexOf(big.Link) < withoutPhoto.IndexOf(small.Link));
            // In the PersonBase view, a person stored without a photo has Photo equal to "".
            Assert.Contains(MongoContext.Instance.PersonBaseFactory.GetPersonsBase(), a => a.Link == small.Link && a.FullName == small.FullName && a.Photo == "");

            Factory.Delete(person);
            Assert.Null(Factory.GetPersonByUrl(person.Link));
        }

        [Fact]
        public void PersonsAreFoundInTextAndSearchFindsMoviesAndPersons()
        {
            var movie = CinemaStoreTests.Movie(Unique.Name("Searchable "), "drame", "tag", 1);
            MongoContext.Instance.CinemaFactory.Add(movie);
            // The update makes the new movie visible to Searcher.
            RepositoryUpdater.Update();

            // Finds the person name inside a sentence, here written in uppercase.
            var found = new PersonFinderFromText($"Le dernier film de {Searched.FullName.ToUpper()} est sorti").Find().Persons;
            Assert.Equal(new[] { Searched.Link }, found.Select(a => a.Link));

            // A movie is found by one of its extra names, ignoring case.
            var results = new Searcher(movie.Name + " EXTRA").Search().GetResults();
            Assert.Equal(new[] { movie.Link }, results.Select(a => a.GetLink()));
            results = new Searcher(Searched.FullName.ToUpper()).Search().GetResults();
            Assert.Equal(new[] { Searched.Link }, results.Select(a => a.GetLink()));
        }
    }
}
