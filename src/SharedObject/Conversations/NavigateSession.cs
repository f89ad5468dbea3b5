/*
 * Keeps queries keyed by navigation level, like a stack. Adding at a level first discards that
 * level and every deeper one, so the list only holds the path down to the newest entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class NavigateSession
    {
        public NavigateSession()
        {
            Items = new List<NavigateSessionItem>();
        }

        [DataMember]
        public List<NavigateSessionItem> Items { get; set; }


        public void Add(int level, string query)
        {
            // Keeps only levels below this one: with levels 0, 1 and 2 stored, Add(1, q) leaves
            // level 0 and appends the new level 1.
            Clean(level - 1);
            Items.Add(new NavigateSessionItem()
            {
                Level = level,
                Query = query
            });
        }

        public string GetQuery(int level)
        {
            var item = Items.FirstOrDefault(a => a.Level == level);

            return item != null ? item.Query : string.Empty;
        }

        public void Clean(int level = -1)
        {
            if (!Items.Any())
                return;

            Items = Items.Where(a => a.Level <= level).ToList();
        }
    }
}
