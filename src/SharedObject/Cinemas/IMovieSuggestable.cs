using System.Collections.Generic;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// What the suggestion engine reads of a movie.
    /// </summary>
    public interface IMovieSuggestable
    {
        string Link { get; }
        List<string> GetCategories();
        List<string> GetTags();
        bool HasMinSpectatorNote(int note);
        bool HasActor(string link);
        bool HasPromotionalPhoto();
        bool AreadyProjected();
    }
}
