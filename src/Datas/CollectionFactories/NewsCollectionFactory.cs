/*
 * Stores news items keyed by Link. AddNews may first empty the collection, then inserts each
 * incoming item whose Link is new and replaces the stored item otherwise. GetNews returns items
 * newest first, either all of them or one page.
 */
namespace Common.Datas.CollectionFactories
{
    using System.Collections.Generic;
    using SharedObject.ENews;
    using MongoDB.Driver;
    using System.Linq;

    public class NewsCollectionFactory : CollectionFactory<News>
    {
        public NewsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName) { }

        public void AddNews(List<News> list)
        {
            // Example: 30 incoming plus 25 stored gives 55, above 50, so all 25 stored items are
            // deleted one at a time before the batch is written.
            int connumber = list.Count + GetItems().Count;
            if (connumber > 50)
            {
                GetItems().ForEach(RemoveElement);
            }

            list.ForEach(news =>
            {
                // SingleOrDefault throws if two stored items share this Link.
                News findNews = GetCollectionQuery().SingleOrDefault(a => a.Link == news.Link);
                if (findNews == null)
                {
                    Add(news);
                }
                else
                {
                    // Copying the stored Id keeps the replacement's _id equal to the existing one,
                    // which MongoDB requires for a replace.
                    news.Id = findNews.Id;
                    Update(news);
                }
            });
        }

        public void Update(News news)
        {
            var filter =Builders<News>.Filter.Eq(s=>s.Link,news.Link);
            Db.GetCollection<News>(CollectionName).ReplaceOneAsync(filter, news).Wait();
        }

        public void RemoveElement(News news)
        {
            var taskRemove = Db.GetCollection<News>(CollectionName).DeleteOneAsync(Builders<News>.Filter.Eq(s => s.Id, news.Id));
            taskRemove.Wait();
        }

        public List<News> GetNews(int start, int offset)
        {
            IOrderedQueryable<News> news = GetCollectionQuery().OrderByDescending(a => a.Date);
            // An offset of -1 disables paging and start is ignored; otherwise start items are
            // skipped and at most offset items are returned.
            if (offset == -1)
            {
                return news.ToList();
            }
            return news.Skip(start).Take(offset).ToList();
        }
    }
}
