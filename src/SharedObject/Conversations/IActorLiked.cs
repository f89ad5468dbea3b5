/*
 * Exposes the Actor behind a liked element, as a read-only property.
 */
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IActorLiked
    {
        Actor Actor { get; }
    }
}
