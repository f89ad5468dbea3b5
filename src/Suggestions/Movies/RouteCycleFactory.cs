/*
 * Plans how many movies to draw from each liked-tag degree. Build keeps only those of the degrees
 * 5, 4 and 3 at which the user likes tags. It then walks them repeatedly in that order, appending
 * entries to RouteCycle and subtracting their counts from the remaining budget until the budget
 * reaches zero or below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class RouteCycleFactory
    {
        private readonly IUserSuggestable _user;
        private int _moviesCount;

        public IRouteCycleModels RouteCycle { get; private set; }

        private List<int> _degrees = new List<int> { 5, 4, 3 };

        private RouteCycleFactory()
        {
            RouteCycle = new RouteCycleModels();
        }

        public RouteCycleFactory(IUserSuggestable user, int moviesCount) : this()
        {
            _user = user;
            _moviesCount = moviesCount;
        }

        public void Build()
        {
            _degrees = _degrees.Where(degree => _user.GetTagsLiked().HasElements(degree)).ToList();
            if (!_degrees.Any()) return;
            while (_moviesCount > 0)
            {
                int step = 0;
                _degrees.ForEach(degree =>
                {
                    // Example with all three degrees and a budget of 10: the first pass adds
                    // (5,3); the second adds (5,3) and (4,1); the third adds (5,3) and (4,3),
                    // ending at -3. Degree 3 never gets an entry.
                    if (!RouteCycle.HasElements() || RouteCycle.IsMaxDegree(degree))
                    {
                        RouteCycle.Add(degree, 3);
                        _moviesCount -= 3;
                        step++;
                    }
                    else if (RouteCycle.Count() == 2 || RouteCycle.IsAfterMaxDegree(degree))
                    {
                        RouteCycle.Add(degree, 1);
                        _moviesCount--;
                        step++;
                    }
                });
                // step counts the entries added in this pass; the extra entry added below does not
                // lower the budget.
                if (step % 6 == 0)
                {
                    var remainDegrees = _degrees.Where(degree => !RouteCycle.HasDegree(degree));
                    if (remainDegrees.Any())
                    {
                        RouteCycle.Add(remainDegrees.Max(), 1);
                    }
                }

            }
        }

        public bool HasRoute()
        {
            return RouteCycle.HasElements();
        }
    }
}
