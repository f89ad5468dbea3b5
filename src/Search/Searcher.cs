/*
 * Runs a name search across cinemas and persons. The query is lowercased once. Search appends the
 * cinemas matched by the cinema factory, then the persons matched exactly by the person cache, and
 * GetResults returns the combined list.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;

namespace Common.Search
{
    public class Searcher
    {
        private readonly string _query;
        private readonly List<SharedObject.Data> _results;

        Searcher()
        {
            _results = new List<SharedObject.Data>();
        }

        public Searcher(string query) : this()
        {
            _query = query.ToLower();
        }

        /// <summary>
        /// Results accumulate, so a second call adds the same matches again.
        /// </summary>
        public Searcher Search()
        {
            var cinemas = MongoContext.Instance.CinemaFactory.GetCinemasByName(_query);
            if (cinemas.Any())
            {
                _results.AddRange(cinemas);
            }

            var persons = PersonBaseEntitiesCache.Instance.GetPersonsbyName(_query);
            if (persons.Any())
            {
                _results.AddRange(persons);
            }
            return this;
        }

        public List<SharedObject.Data> GetResults()
        {
            return _results;
        }
    }
}
