/*
 * Reads every document in the person collection as raw BSON and keeps only the id, name, link and
 * photo fields. Each document becomes a lightweight PersonBase summary. The query runs
 * asynchronously, but the method blocks until the whole result list has loaded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Persons
{
    /// <summary>
    /// Class PersonBaseCollectionFactory.
    /// </summary>
    public class PersonBaseCollectionFactory : CollectionFactory<Person>
    {
        public PersonBaseCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {

        }
        public List<PersonBase> GetPersonsBase()
        {
            List<PersonBase> result = new List<PersonBase>();

            // An empty BsonDocument filter matches every document, so the projection is applied to
            // the entire collection.
            Task<List<BsonDocument>> task = Db.GetCollection<BsonDocument>(CollectionName)
                .Find(new BsonDocument()).Project(Builders<BsonDocument>.Projection.Include("_id").Include("FullName")
            .Include("Link").Include("Photo")).ToListAsync();
            task.Wait();

            // A field stored as BSON null becomes an empty string instead of null, and the
            // ObjectId becomes its string form.
            task.Result.ForEach(item =>
            {
                var mrbSearchSuggestions = new PersonBase
                {
                    Id = item["_id"].AsObjectId.ToString(),
                    FullName = item["FullName"].GetType() == typeof(BsonNull) ? string.Empty : item["FullName"].AsString,
                    Photo = item["Photo"].GetType() == typeof(BsonNull) ? string.Empty : item["Photo"].AsString,
                    Link = item["Link"].GetType() == typeof(BsonNull) ? string.Empty : item["Link"].AsString
                };

                result.Add(mrbSearchSuggestions);
            });

            return result;
        }
    }
}
