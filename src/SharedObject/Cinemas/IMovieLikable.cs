using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A movie with the roles that a user can like in it.
    /// </summary>
    public interface IMovieLikable
    {
        IFilmBase Movie { get; }
        List<RoleLiked> GetRoles();
        string GetLink();
    }
}
