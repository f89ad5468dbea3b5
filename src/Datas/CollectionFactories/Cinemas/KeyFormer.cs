/*
 * Builds string keys that describe cinema queries, so identical arguments give identical keys and
 * different filters give different ones. Lists are joined with underscores in their given order,
 * so the same items in another order give another key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.SharedObject;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public static class KeyFormer
    {
        public static string GetKeyByUrls(List<string> urls)
        {
            // For example, ["a", "b"] gives "cinemas_by_urls_a_b"; Aggregate throws on an empty
            // list.
            return $"cinemas_by_urls_{urls.Aggregate((a, b) => a + "_" + b)}";
        }

        public static string GetKeyByFilterArgs(List<string> categories, List<string> tags, 
                                                DateTime startDate, DateTime endDate, List<string> participants,
                                                NoteArgumentEnity noteEntity, int start = 0, int offset = -1)
        {
            // An empty list or a DateTime.MinValue date adds nothing to the key. Only the date
            // part is used, so times on the same day share a key; each date is labelled, so a
            // start date and the same end date give different keys.
            var categoriesString = categories.Any() ? $"categories_{categories.Aggregate((a, b) => a + "_" + b)}" : string.Empty;
            var tagsString = tags.Any() ? $"tags_{tags.Aggregate((a, b) => a + "_" + b)}" : string.Empty;
            var startString = startDate != DateTime.MinValue ? $"start_{startDate.Date.ToString(CultureInfo.InvariantCulture)}" : string.Empty;
            var endString = endDate != DateTime.MinValue ? $"end_{endDate.Date.ToString(CultureInfo.InvariantCulture)}" : string.Empty;
            var participantsString = participants.Any() ? $"participants_{participants.Aggregate((a, b) => a + "_" + b)}" : string.Empty;
            var noteString = noteEntity != null ? noteEntity.ToString() : string.Empty;
            // The range is always added, and segments are joined without separators. For example,
            // categories ["action"], empty other lists, MinValue dates, a null note and default
            // paging give "cinemas_by_filter_args_categories_actionrange_0_-1".
            var rangeString = $"range_{start}_{offset}"; 

            return $"cinemas_by_filter_args_{categoriesString}{tagsString}{startString}{endString}{participantsString}{noteString}{rangeString}"; 
        }

        public static string GetKeyByArgs(DateTime minDate, DateTime maxDate, int start, int offset)
        {
            var minDateString = minDate != DateTime.MinValue ? $"start_{minDate.Date.ToString(CultureInfo.InvariantCulture)}" : string.Empty;
            var maxDateString = maxDate != DateTime.MinValue ? $"end_{maxDate.Date.ToString(CultureInfo.InvariantCulture)}" : string.Empty;
            var rangeString = $"range_{start}_{offset}";

            // Uses the same cinemas_by_filter_args_ prefix as GetKeyByFilterArgs, so with empty
            // lists and a null note that method produces this same key for the same dates and
            // range.
            return $"cinemas_by_filter_args_{minDateString}{maxDateString}{rangeString}";
        }
    }
}
