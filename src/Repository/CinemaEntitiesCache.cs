/*
 * Lazily created shared cache of cinema entries, filled from MongoContext when an instance is
 * built. LocalUpdate pulls at most 1000 entries released between six months ago and twelve months
 * ahead, highest seance count first. Each entry replaces any cached item with the same link
 * through UpdateItem, and its movie name is appended to Message.
 */
using System;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using MoreLinq;

namespace Common.Repository
{
    public sealed class CinemaEntitiesCache : EntitiesCache<Cinema>
    {
        private static readonly Lazy<CinemaEntitiesCache> Lazy =
            new Lazy<CinemaEntitiesCache>(() => new CinemaEntitiesCache());

        public static CinemaEntitiesCache Instance => Lazy.Value;

        public CinemaEntitiesCache()
        {
            if (Count == 0)
            {
                UnionWith(MongoContext.Instance.CinemaFactory.GetItems());
            }
        }


        protected override string LocalUpdate()
        {
            // Both bounds come from the local clock each time an update runs.
            var minDate = DateTime.Now.AddMonths(-6);
            var maxDate = DateTime.Now.AddMonths(+12);
            MongoContext
                .Instance
                .CinemaFactory
                .GetCollectionQuery()
                .OrderByDescending(a => a.SeanceNumber)
                .Where(a => a.ReleaseDate >= minDate && a.ReleaseDate <= maxDate)
                .Skip(0)
                .Take(1000)
                .ToList()
                .AsParallel()
                .ForEach(item =>
                {
                    UpdateItem(item);
                    Message += $"{item.Movie.Name} updated \r\n";
                });
            return Message;
        }
    }
}
