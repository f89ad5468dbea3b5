/*
 * Holds a single lazily created table that maps lowercase category names to French display
 * phrases, some with a line break before a list of examples. The instance is built on the first
 * read of Instance and reused afterwards. Entities has a public setter, so a caller can replace
 * the table for every user of the instance.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public class CategoriesQuestions
    {
        private static CategoriesQuestions _instance;

        public Dictionary<string, string> Entities { get; set; }

        public static CategoriesQuestions Instance => _instance ?? (_instance = new CategoriesQuestions());

        private CategoriesQuestions()
        {
            // Keys are compared exactly, so lookups need the same case and accents, for example
            // "comédie" rather than "comedie".
            this.Entities = new Dictionary<string, string>() {
            {"action", "les films d'action" },
            {"comédie", "les films de comédie" },
            {"romance","les films de romance" },
            {"science fiction","les films de science fiction" },
            {"fantastique","les films fantastiques \n (ex. Harry Potter, seigneur des anneaux)" },
            {"drame","les films de type drame" }, 
            {"animation","les films d'animation" }, 
            {"aventure","les films d'aventure \n (ex. Pirates des Caraïbes)" }, 
            {"biopic","les films de type biopic \n (ex. Steve Jobs, Le Discours d'un roi)" },  
            {"espionnage","les films d'espionnage \n (ex: James Bond, Mission impossible)" }, 
            {"famille","les films de type famille \n (ex: Zootopie)" } ,
            {"péplum","les films de type péplum \n (ex: Gladiator,Exodus: Gods and Kings,Troie)" }, 
            {"epouvante-horreur", "les films de type epouvante-horreur \n (ex: Exorcisme, Conjuring)"}, 
            {"guerre","les films de guerre \n (ex: Inglourious Basterds)"},
            {"musical","les films sur la musique"}};

        }
    }
}
