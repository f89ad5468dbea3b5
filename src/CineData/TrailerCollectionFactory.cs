/*
 * Stores trailers keyed in practice by their video title. AddTrailers skips trailers without a
 * Video, then inserts new titles and replaces stored ones, and Update finds its target by title
 * rather than by Id. GetTrailers pages through them with the newest Date first.
 */
using System.Collections.Generic;
using Common.Datas.CollectionFactories;
using System.Linq;
using MoreLinq;
using Common.SharedObject;
using MongoDB.Driver;

namespace Common.CineData
{
    public class TrailerCollectionFactory : CollectionFactory<Trailer>
    {
        public TrailerCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public void AddTrailers(List<Trailer> trailers)
        {
            trailers.Where(a => a.Video != null)
                .ForEach(trailer =>
                {
                    // Throws if two stored trailers share this title.
                    var oldTrailer = GetCollectionQuery().SingleOrDefault(a => a.Video.Title == trailer.Video.Title);

                    if (oldTrailer == null)
                    {
                        Add(trailer);
                    }
                    else
                    {
                        // The stored Id is carried over so the replacement keeps the same document
                        // Id.
                        trailer.Id = oldTrailer.Id;

                        Update(trailer);
                    }
                });
        }

        public void Update(Trailer trailer)
        {
            var filter = Builders<Trailer>.Filter.Eq(s => s.Video.Title, trailer.Video.Title);

            Db.GetCollection<Trailer>(CollectionName).ReplaceOneAsync(filter, trailer).Wait();
        }

        public List<Trailer> GetTrailers(int start, int offset)
        {
            return GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
        }
    }
}
