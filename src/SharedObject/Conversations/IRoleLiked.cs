/*
 * Declares an interface with no members, usable only as a marker.
 */
namespace Common.SharedObject.Conversations
{
    public interface IRoleLiked
    {
    }
}
