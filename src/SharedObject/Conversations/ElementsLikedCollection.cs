/*
 * Holds a user's liked elements with the update date and last asked element that decide whether to
 * ask again, and filters element names by degree. The base class carries only those two serialized
 * fields. The derived class adds the element list, a revival counter and a parent link that is
 * left out of serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ElementsSystemLiked : ElementsSystemLikedBase, IElementsSystemLiked, IRelaunchableElement
    {
        public ElementsSystemLiked()
        {
            Elements = new List<ElementLiked>();
        }

        public ElementsSystemLiked(UserConversations parent) : this()
        {
            Parent = parent;
        }

        [IgnoreDataMember]
        public UserConversations Parent { get; set; }

        [DataMember]
        public List<ElementLiked> Elements { get; set; } 

        [DataMember]
        public int IterationRevival { get; set; }

        public bool AreadyAsked()
        {
            return !string.IsNullOrEmpty(LastAskedElement);
        }

        public  bool CanAskIt()
        {
            // The marker value "end" counts as already asked but closes the question.
            return !string.IsNullOrEmpty(LastAskedElement) && LastAskedElement != "end";
        }

        public bool ToRePushAsk()
        {
            // Asks again only when a date was recorded and more than three whole days have passed:
            // 3 days and 23 hours gives Days of 3 and returns false. The default MinValue stands
            // for never updated.
            if (UpdateDate != DateTime.MinValue && (DateTime.Now - UpdateDate).Days > 3)
            {
                return CanAskIt();
            }
            return false;
        }

        public List<string> GetElements(int degree, List<string> tagsToRemoves = null)
        {
            // Degree matching is left to each element's HasThisDegree.
            var actorsSatisfieds = Elements.Where(a => a.HasThisDegree(degree));

            if (tagsToRemoves == null)
            {
                return actorsSatisfieds.Select(a => a.Name).ToList();
            }

            return actorsSatisfieds.Where(a => tagsToRemoves.All(b => b != a.Name)).Select(a => a.Name).ToList();
        }

        public List<string> GetElements(List<int> degrees)
        {
            // Keeps an element if it matches any of the given degrees, so an empty list returns no
            // names.
            return Elements.Where(a => degrees.Any(b => a.HasThisDegree(b))).Select(a => a.Name).ToList();
        }

        public bool HasElements(int degree)
        {
            return Elements.Any(a => a.HasThisDegree(degree));
        }
    }

    [DataContract]
    public class ElementsSystemLikedBase
    {
        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public string LastAskedElement { get; set; }
    }
}
