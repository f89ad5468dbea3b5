/*
 * Contract for search results that expose name, link and image text.
 */
namespace Common.SharedObject
{
    public interface ISearchedResult
    {
        string GetName();
        string GetLink();
        string GetImage();
    }
}
