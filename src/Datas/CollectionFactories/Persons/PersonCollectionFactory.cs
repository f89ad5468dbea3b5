/*
 * Wraps the person collection with lookup, paging and write helpers built on the base factory's
 * LINQ query and raw collection access. AddPerson acts as an upsert keyed on Link: it looks the
 * person up by URL, then either replaces the stored document under its existing id or inserts a
 * new one. Updates and deletes block on the driver's async calls.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Repository;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Persons
{
    /// <summary>
    /// Class PersonCollectionFactory.
    /// </summary>
    public class PersonCollectionFactory : CollectionFactory<Person>
    {
        public PersonCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {

        }

        public void AddPerson(Person person)
        {
            var p = GetPersonByUrl(person.Link);
            if (p != null)
            {
                // Copying the stored id lets Update's id filter match the existing document, so
                // the record is replaced rather than added twice.
                person.Id = p.Id;
                Update(person);
                return;
            }
            Add(person);
        }

        public Person GetPersonByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public Person GetPersonByName(string name)
        {
            // Both sides are lowercased, but only the argument is trimmed. SingleOrDefault returns
            // null when nothing matches and throws when several do.
            return GetCollectionQuery().SingleOrDefault(a => a.FullName.ToLower() == name.ToLower().Trim());
        }

        public List<Person> GetPersonsByNames(List<string> names)
        {
            return GetItems().Where(a => names.Any(b => a.FullName == b)).ToList();
        }

        public List<Person> GetPersons(int start, int offset)
        {
           return GetCollectionQuery().Skip(start).Take(offset).ToList();
        }

        public List<Person> GetPersonsWithoutPhoto(int start, int offset)
        {
            // Only the Photo == null condition is part of the collection query. After ToList, the
            // filmography filter, ordering by filmography size and paging all run in memory.
            return GetCollectionQuery().Where(a=>a.Photo == null).ToList().Where(a=>a.Filmography != null)
                .OrderByDescending(a=>a.Filmography.Count)
                .Skip(start).Take(offset).ToList();
        }

        public List<PersonBase> GetPersonBases()
        {
            return PersonBaseEntitiesCache.Instance.ToList();

        }

        public void Update(Person person)
        {
            FilterDefinition<Person> filter = Builders<Person>.Filter.Eq(s => s.Id, person.Id);
            Db.GetCollection<Person>(CollectionName).ReplaceOneAsync(filter, person).Wait();
        }

        public void Delete(Person person)
        {
            Db.GetCollection<Person>(CollectionName).DeleteOneAsync(Builders<Person>.Filter.Eq(s => s.Id, person.Id))
                .Wait();
        }
    }
}
