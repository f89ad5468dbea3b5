/*
 * Reads and replaces Series documents in one MongoDB collection through the inherited query.
 * Lookups go by link, by case-insensitive name or by a season's link. The five people getters
 * reuse the name lookup and return the matching list from that document, or null when no series
 * has the name. Update replaces the stored document whose Id matches, so changes made to a fetched
 * Series are saved only once it is passed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using MongoDB.Driver;

namespace Common.CineData.CollectionFactory
{
    public class SeriesCollectionFactory : CollectionFactory<Series>
    {
        public SeriesCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public Series GetSeriesByUrl(string link)
        {
            // SingleOrDefault throws if two series share the link, and gives null when none does.
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public Series GetSeriesByName(string name)
        {
            // Series with a null or empty name are skipped before lowering, and the name argument
            // must not be null. When several names match, the first one the query returns wins.
            return GetCollectionQuery().FirstOrDefault(a => !string.IsNullOrEmpty(a.Name) && a.Name.ToLower() == name.ToLower());
        }

        public Season GetSeasonByUrl(string linkSeason)
        {
            // Finds the one series that owns a season with this link, then picks that season from
            // it; the result is null when no series has it.
            var series = GetCollectionQuery().SingleOrDefault(a => a.Seasons.Any(b => b.Link == linkSeason));

            if (series == null) return null;

            return series.Seasons.SingleOrDefault(a => a.Link == linkSeason);
        }

        public int GetSeriesCount()
        {
            return GetCollectionQuery().Count();
        }

        public void Update(Series series)
        {
            var filter = Builders<Series>.Filter.Eq(s => s.Id, series.Id);

            // Blocks until the replace finishes; a Series whose Id matches no stored document
            // changes nothing.
            Db.GetCollection<Series>(CollectionName).ReplaceOneAsync(filter, series).Wait();
        }

        public List<Actor> GetActors(string seriesName)
        {
            var series = GetSeriesByName(seriesName);

            if (series == null)
                return null;

            return series.Actors;
        }

        public List<Producer> GetProducers(string seriesName)
        {
            var series = GetSeriesByName(seriesName);

            if (series == null)
                return null;

            return series.Producers;
        }

        public List<Director> GetDirectors(string seriesName)
        {
            var series = GetSeriesByName(seriesName);

            if (series == null)
                return null;

            return series.Directors;
        }

        public List<Creator> GetCreators(string seriesName)
        {
            var series = GetSeriesByName(seriesName);

            if (series == null)
                return null;

            return series.Creators;
        }

        public List<Writer> GetWriters(string entity)
        {
            var series = GetSeriesByName(entity);

            if (series == null)
                return null;

            return series.Writers;
        }

        public IEnumerable<Series> GetSeriesWithMultiWordsName()
        {
            // Splits on single spaces, so "Breaking Bad" qualifies and "Lost" or no name does not.
            return GetItems().Where(a => !string.IsNullOrEmpty(a.Name) && a.Name.Split(' ').Count() > 1);
        }

        public Episode GetTestClass()
        {
            return new Episode {Link = "test1", Name = "test2"};
        }
    }
}
