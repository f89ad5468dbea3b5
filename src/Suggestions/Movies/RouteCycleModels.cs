/*
 * Models a route as an ordered list of (tag degree, movie count) entries. The class extends List,
 * so entries keep insertion order, and the interface exposes the queries RouteCycleFactory uses to
 * decide what to add next.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Suggestions.Movies
{
    public class RouteCycleModel
    {
        public int TagDegree { get; set; }
        public int MoviesCount { get; set; }
    }

    public class RouteCycleModels: List<RouteCycleModel>,IRouteCycleModels
    {
        public void Add(int degree, int moviesCount)
        {
            Add(new RouteCycleModel
            {
                TagDegree = degree,
                MoviesCount = moviesCount
        });
        }

        public bool HasElements()
        {
            return this.Any();
        }

        public bool HasDegree(int tagDegree)
        {
            return this.Any(a => a.TagDegree == tagDegree);
        }

        public bool IsMaxDegree(int tagDegree)
        {
            // Takes Max over booleans, so the result is true when any entry has this degree; Max
            // throws InvalidOperationException on an empty list.
            return this.Max(a => a.TagDegree == tagDegree);
        }

        int IRouteCycleModels.Count()
        {
            return Count;
        }

        public List<RouteCycleModel> GetElements()
        {
            return this.ToList();
        }

        public bool IsAfterMaxDegree(int degree)
        {
            // Max throws on an empty list. The All clause also requires every entry to differ from
            // the maximum and to be at or below degree.
            var max = this.Max(a => a.TagDegree);
            return degree < max && this.All(a => a.TagDegree != max && !(degree < a.TagDegree));
        }
    }

    public interface IRouteCycleModels
    {
        void Add(int degree,int moviesCount);
        bool HasElements();
        bool HasDegree(int tagDegree);
        bool IsMaxDegree(int tagDegree);
        int Count();
        List<RouteCycleModel> GetElements();
        bool IsAfterMaxDegree(int degree);
    }
    
}
