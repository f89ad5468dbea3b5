/*
 * Keeps lists of projected movies in one MongoDB collection, grouped by MovieProjectedType.
 * AddMovies swaps the whole list for one type: it deletes each stored movie of that type by Id,
 * one at a time, then adds the given ones. Movies of other types stay untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using MoreLinq;
using Common.SharedObject;
using MongoDB.Driver;

namespace Common.CineData
{
    public class ProjectedMovieCollectionFactory : CollectionFactory<ProjectedMovie>
    {
        public ProjectedMovieCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public List<ProjectedMovie> GetMovies(MovieProjectedType type, int start = -1, int offset = -1)
        {
            var movies = GetCollectionQuery().Where(a => a.Type == type);

            // If either paging argument is left at -1, every movie of the type is returned; for
            // example, start 20 with offset 10 gives the 21st to 30th.
            if (start == -1 || offset == -1)
            {
                return movies.ToList();
            }

            return movies.Skip(start).Take(offset).ToList();
        }

        public List<string> GetLinkMovies(MovieProjectedType type, int start = -1, int offset = -1)
        {
            if (!GetCollectionQuery().Any())
            {
                return new List<string>();
            }

            return GetMovies(type, start, offset).Select(a => a.Link).ToList();
        }

        public void AddMovies(MovieProjectedType type, List<ProjectedMovie> list)
        {
            GetItems()
                .Where(a => a.Type == type)
                .ForEach(RemoveElement);

            list.ForEach(Add);
        }

        public void RemoveElement(ProjectedMovie element)
        {
            var filter = Builders<ProjectedMovie>.Filter.Eq(s => s.Id, element.Id);

            // Deletes by Id and blocks until the delete finishes.
            this.Db.GetCollection<ProjectedMovie>(this.CollectionName).DeleteOneAsync(filter).Wait();
        }
    }
}
