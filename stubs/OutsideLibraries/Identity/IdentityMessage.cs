// Stand-in for Microsoft.AspNet.Identity (IdentityMessage, IIdentityMessageService), which no
// package registry serves here: only the members that the library calls.
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    /// <summary>
    /// A message to send: who it goes to, its subject and its body.
    /// </summary>
    public class IdentityMessage
    {
        public virtual string Destination { get; set; }
        public virtual string Subject { get; set; }
        public virtual string Body { get; set; }
    }

    /// <summary>
    /// Sends an identity message (e-mail, SMS...).
    /// </summary>
    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }
}
