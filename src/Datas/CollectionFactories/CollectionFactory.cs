/*
 * Gives blocking access to one MongoDB collection of T, named at construction: each call looks the
 * collection up again on the shared database, starts the driver's async operation and waits for it
 * before returning. Id-based members cast T to SharedObject.Data to reach its Id, and subclasses
 * use Db, CollectionName and the queryable for their own lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.Datas.CollectionFactories
{
    public abstract class CollectionFactory<T> where T : new()
    {
        protected MongoDatabaseBase Db;
        protected string CollectionName;

        protected CollectionFactory(MongoDatabaseBase db, string collectionName)
        {
            Db = db;
            CollectionName = collectionName;
        }

        public List<T> GetItems()
        {
            // The empty BsonDocument filter matches every document, so the whole collection is
            // loaded into memory.
            var res = Db.GetCollection<T>(CollectionName).Find(new BsonDocument()).ToListAsync();
            res.Wait();

            return res.Result;
        }

        public virtual void Add(T model)
        {
            Db.GetCollection<T>(CollectionName).InsertOneAsync(model).Wait();
        }

        public void Add(ICollection<T> models)
        {
            Db.GetCollection<T>(CollectionName).InsertManyAsync(models).Wait();
        }

        /// <summary>
        /// Writes each model over the stored one with the same Id, and blocks until every write
        /// completes.
        /// </summary>
        public void Update(ICollection<T> models)
        {
            foreach (var model in models)
            {
                // T must derive from SharedObject.Data: otherwise the as-cast yields null and
                // reading Id throws.
                FilterDefinition<T> filter = Builders<T>.Filter.Eq(x => (x as SharedObject.Data).Id, (model as SharedObject.Data).Id);
                Db.GetCollection<T>(CollectionName).ReplaceOneAsync(filter, model).Wait();
            }
        }

        public void Remove(T data)
        {
            Db.GetCollection<T>(CollectionName).DeleteOneAsync(Builders<T>.Filter.Eq(s => (s as SharedObject.Data).Id, (data as SharedObject.Data).Id)).Wait();
        }

        public T GetItem(string id)
        {
            // Filters in memory after loading every item; items that are not Data are skipped, and
            // two items sharing the id make SingleOrDefault throw.
            return GetItems().SingleOrDefault(a =>
            {
                SharedObject.Data datas = a as SharedObject.Data;
                return datas != null && datas.Id == id;
            });
        }

        public IMongoCollection<T> GetCollection()
        {
            return Db.GetCollection<T>(CollectionName);
        }

        public IMongoQueryable<T> GetCollectionQuery()
        {
            // The driver turns LINQ on this queryable into a server-side query when it is
            // enumerated.
            var collection = GetCollection().AsQueryable();
            return collection;
        }
    }
}
