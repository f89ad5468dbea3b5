/*
 * Lazily created shared cache of person records, loaded from MongoContext when built; LocalUpdate
 * refreshes nothing and returns a fixed message. GetPersonsbyName lowercases each full name and
 * matches it exactly against the given name, skipping empty names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.Repository
{
    public sealed class PersonBaseEntitiesCache : EntitiesCache<PersonBase>
    {
        private static readonly Lazy<PersonBaseEntitiesCache> Lazy =
            new Lazy<PersonBaseEntitiesCache>(() => new PersonBaseEntitiesCache());

        public static PersonBaseEntitiesCache Instance => Lazy.Value;

        public PersonBaseEntitiesCache()
        {
            if (Count == 0)
            {
                UnionWith(MongoContext.Instance.PersonBaseFactory.GetPersonsBase());
            }
        }

        protected override string LocalUpdate()
        {
            return "no data to return";
        }
        
        public List<PersonBase> GetPersonsbyName(string name)
        {
            // The name itself is not lowercased here; Searcher passes it in already lowercased.
            return this.Where(a =>
                    !a.FullName.IsNullOrEmpty() && a.FullName.ToLower() == name)
                .ToList();
        }
    }
}
