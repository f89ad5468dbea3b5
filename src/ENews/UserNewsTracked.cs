/*
 * Wraps a news item with a mark flag and a level set by the last call to Mark. A later Mark
 * overwrites the level: a movie sentence (4) followed by a tag sentence (2) leaves Level at 2.
 */
using Common.SharedObject.ENews;

namespace Common.ENews
{
    public class UserNewsTracked
    {
        public UserNewsTracked(News news)
        {
            News = news;
        }

        public News News { get; }
        public bool Marked { get; private set; }
        public int Level { get; private set; }

        public void Mark(int level, bool mark = true)
        {
            Marked = mark;
            Level = level;
        }
    }

}
