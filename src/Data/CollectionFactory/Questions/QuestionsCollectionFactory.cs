/*
 * Manages tag questions in one MongoDB collection and upserts them by their Element text rather
 * than by Id. AddItem replaces a stored question that has the same Element, keeping its stored Id
 * and Query, or inserts a new one, then reads the result back by Id. The list methods load the
 * whole collection into memory with AsEnumerable and page it with Skip/Take, ordered by Position
 * or by popularity. Update and Delete both filter on Id and block on the driver's async calls.
 */
namespace Common.Data.CollectionFactory.Questions
{
    using Common.SharedObject.Questions;
    using MongoDB.Driver;
    using MoreLinq;
    using System.Collections.Generic;
    using System.Linq;

    public class QuestionsCollectionFactory : Datas.CollectionFactories.CollectionFactory<QuestionOnTagMovies>
    {
        public QuestionsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        { }

        private QuestionOnTagMovies GetItemById(string id)
        {
            // AsEnumerable makes the match run in memory over every document. SingleOrDefault
            // throws on duplicate Ids and returns null when none matches.
            return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Id == id);
        }

        private QuestionOnTagMovies GetItemByName(string name)
        {
            return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Element == name);
        }

        public QuestionOnTagMovies AddItem(QuestionOnTagMovies question)
        {
            var q = GetItemByName(question.Element);
            if (q != null)
            {
                question.Id = q.Id;
                // Keeping the stored Query means AddItem never overwrites an existing query; only
                // UpdateQuery changes it.
                question.Query = q.Query;
                Update(question);
            }
            else
            {
                Add(question);
            }

            // Returns the stored copy read back from the collection rather than the argument.
            return GetItemById(question.Id);
        }

        public void Update(QuestionOnTagMovies question)
        {
            var filter = Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, question.Id);
            Db.GetCollection<QuestionOnTagMovies>(CollectionName).ReplaceOneAsync(filter, question).Wait();
        }

        public void Delete(string id)
        {
            var filter = Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, id);
            Db.GetCollection<QuestionOnTagMovies>(CollectionName).DeleteOneAsync(filter).Wait();
        }

        /// <summary>
        /// start is the number of items skipped and offset is the page size. For example, start 20
        /// and offset 10 return the items ranked 21 to 30 by Position.
        /// </summary>
        public List<QuestionOnTagMovies> GetItems(int start, int offset)
        {
            return GetCollectionQuery().AsEnumerable()
                .OrderBy(a => a.Position)
                .Skip(start)
                .Take(offset).ToList();
        }

        public List<QuestionOnTagMovies> GetItemsWithoutQuery(int start, int offset)
        {
            // Sorting runs before filtering, so only questions with a null or empty Query are
            // paged, ranked by Popularity and then by sample count.
            return GetCollectionQuery().AsEnumerable()
                 .OrderByDescending(a => a.Popularity)
                 .ThenByDescending(a => a.Samples.Count)
                 .Where(a => string.IsNullOrEmpty(a.Query))
                 .Skip(start).Take(offset).ToList();
        }

        public List<QuestionOnTagMovies> GetItemsWithoutSamples(int start, int offset)
        {
            // Clears Samples only on the returned objects; nothing is written back, so the stored
            // samples stay.
            return GetItems(start, offset).Select(a =>
            {
                a.Samples = new List<SharedObject.Cinemas.Cinema>();
                return a;
            }).ToList();
        }

        public void UpdateQuery(string id, string query)
        {
            var question = GetItemById(id);
            if (question != null)
            {
                question.Query = query;
                Update(question);
            }
        }

        public void UpdatePositionQueries(List<QuestionOnTagMovies> queries)
        {
            // Runs in parallel. Only Id and Position are read from each incoming item, and ids
            // that are not found are ignored.
            queries.AsParallel().ForEach(query =>
            {
                var question = GetItemById(query.Id);
                if (question != null)
                {
                    // Only Position is copied, so other fields of the incoming item are not saved.
                    question.Position = query.Position;
                    Update(question);
                }
            });
        }
    }
}
