/*
 * Decides whether a tracked news item mentions a name: IsCheck returns true when the title, or a
 * non-empty description or content, contains the given string, compared case-sensitively.
 */
using Evrifen.Service.Utilities;

namespace Common.ENews
{
    public class UserNewsChecker
    {
        readonly UserNewsTracked _news;

        public UserNewsChecker(UserNewsTracked news)
        {
            _news = news;
        }

        public bool IsCheck(string name)
        {
            if (_news.News.Title.Contains(name))
                return true;
            if (!string.IsNullOrEmpty(_news.News.Description) && _news.News.Description.Contains(name))
                return true;
            return !string.IsNullOrEmpty(_news.News.Content) && _news.News.Content.Contains(name);
        }
    }
}
