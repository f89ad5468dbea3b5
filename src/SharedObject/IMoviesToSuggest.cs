/*
 * Contract for an identified list of suggestion items, with a check for whether to compute and a
 * lock step.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public interface IMoviesToSuggest
    {
        string Id { get; set; }

        bool ToCompute();

        void LockCompile();

        List<MoviesToSuggestItem> Items { get; set; }
    }
}
