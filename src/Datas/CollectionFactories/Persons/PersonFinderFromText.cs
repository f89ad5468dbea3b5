/*
 * Collects cached person summaries whose full name appears anywhere in a given text, ignoring case
 * and skipping purely numeric names. Find fills Persons and returns the same instance, so
 * construction, search and reading can be chained. Persons is never cleared, so repeated Find
 * calls append duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.Datas.CollectionFactories.Persons
{
    public class PersonFinderFromText
    {
       
        public List<PersonBase> Persons { get; }
        private readonly string _text;

        private PersonFinderFromText()
        {
            Persons = new List<PersonBase>();
        }
        public PersonFinderFromText(string text) : this()
        {
            _text = text;
        }

        public PersonFinderFromText Find()
        {
            MongoContext.Instance.PersonFactory.GetPersonBases().Where(a=> Utility.IsNumeric(a.FullName) == false).ForEach(person =>
            {                
                    if (_text.ToLower().Contains(person.FullName.ToLower()))
                    {
                        Persons.Add(person);
                    }
              
            });
            return this;
        }
    }
}
