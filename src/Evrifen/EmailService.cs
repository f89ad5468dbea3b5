/*
 * Sends identity messages through the SendGrid web transport. SendAsync hands each message to a
 * helper that copies the destination, subject and body into a SendGrid message with a fixed
 * sender, then delivers it.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using SendGrid;

namespace Evrifen
{
    public class EmailService : IIdentityMessageService
    {
        public async Task SendAsync(IdentityMessage message)
        {
            await ConfigSendGridasync(message);
        }

        // Use NuGet to install SendGrid (Basic C# client lib) 
        private async Task ConfigSendGridasync(IdentityMessage message)
        {
            var myMessage = new SendGridMessage();
            myMessage.AddTo(message.Destination);
            myMessage.From = new MailAddress("bot.noreply@mail.example", "Evrifen");
            myMessage.Subject = message.Subject;
            myMessage.Text = message.Body;
            // The same body fills both the plain-text and HTML parts, so text-only clients show
            // the raw markup.
            myMessage.Html = message.Body;

            var credentials = new NetworkCredential("SENDGRID_USERNAME", "SENDGRID_PASSWORD");

            // Create a Web transport for sending email.
            var transportWeb = new Web(credentials);

            // Send the email.
            if (transportWeb != null)
            {
                await transportWeb.DeliverAsync(myMessage);
            }
            else
            {
                Trace.TraceError("Failed to create Web transport.");
                await Task.FromResult(0);
            }
        }
    }
}
