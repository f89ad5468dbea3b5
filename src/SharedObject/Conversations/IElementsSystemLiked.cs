using System.Collections.Generic;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Names of liked elements by degree.
    /// </summary>
    public interface IElementsSystemLiked
    {
        List<string> GetElements(int degree, List<string> tagsToRemoves = null);
        List<string> GetElements(List<int> degrees);
        bool HasElements(int degree);
    }
}
