/*
 * Keeps commentators in one MongoDB collection through the base CollectionFactory and uses Link as
 * the key for a batch upsert. Each incoming commentator is looked up by Link; a stored one is
 * replaced, otherwise the commentator is inserted. Replacement blocks on the driver's async call.
 */
namespace Common.Data.CollectionFactory
{
    using Common.Datas.CollectionFactories;
    using Common.SharedObject.PersonBases;
    using MongoDB.Driver;
    using MoreLinq;
    using System.Collections.Generic;
    using System.Linq;

    public class CommentatorCollectionFactory : CollectionFactory<Commentator>
    {
        public CommentatorCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        { }

        public void Update(Commentator commentator)
        {
            // Matches on Id, so the caller must set Id to the stored value first. With an Id that
            // matches nothing, ReplaceOneAsync changes nothing and inserts nothing, because no
            // upsert option is passed.
            var filter = Builders<Commentator>.Filter.Eq(s => s.Id, commentator.Id);
            Db.GetCollection<Commentator>(CollectionName).ReplaceOneAsync(filter, commentator).Wait();
        }
        public Commentator GetCommentatorByLink(string link)
        {
            // SingleOrDefault throws if two stored commentators share a Link, and returns null
            // when none has it.
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public void Add(List<Commentator> commentators)
        {
            // Existence is checked by Link; the stored Id is copied so the replace reaches it.
            commentators.AsParallel().ForEach(commentator =>
            {
                var stored = GetCommentatorByLink(commentator.Link);
                if (stored != null)
                {
                    commentator.Id = stored.Id;
                    Update(commentator);
                }
                else
                {
                    Add(commentator);
                }
            });
        }
    }
}
