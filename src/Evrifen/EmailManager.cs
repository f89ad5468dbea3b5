/*
 * Builds and sends the application's account emails through one shared EmailService. Welcome,
 * activation and invitation messages fill HTML templates from the configured templates location,
 * and user values are HTML-encoded before they are substituted. Exception reports are sent as raw
 * text. The welcome template is read from disk, while the activation and invitation templates are
 * fetched with WebClient from the same combined path.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Microsoft.AspNet.Identity;

namespace Evrifen
{
    public sealed class EmailManager
    {
        private readonly EmailService _emailService;
        /// <summary>
        /// Created once, when the class is first used; the private constructor keeps every caller
        /// on this instance and its single EmailService.
        /// </summary>
        public static EmailManager Instance { get; } = new EmailManager();

        private EmailManager()
        {
            _emailService = new EmailService();
        }

        public void SendWelcomeEmail(string email, string username)
        {
            var message = GetWelcomeMessage(email, username);
            // The task is not awaited, so this returns before delivery completes.
            _emailService?.SendAsync(message);
        }

        public void SendException(string email, string exception)
        {
            var message = new IdentityMessage
            {
                Destination = email,
                Subject = "Exception",
                Body = exception
            };
            // The body is not HTML-encoded, unlike the values placed into templates.
            _emailService.SendAsync(message);
        }

        public async void SendActivateEmailMessage(UserConversations user)
        {
            var message = new IdentityMessage
            {
                Destination = user.Email.Email,
                Subject = $"{user.GetName()}: Activer votre email\u200F"
            };


            using (var webClient = new WebClient())
            {
                // DownloadString blocks the calling thread; only the send that follows is awaited.
                message.Body = webClient.DownloadString(GetTemplatePath("welcome.html"))
                    .Replace("{userid}", WebUtility.HtmlEncode(user.Id));
            }

            await _emailService.SendAsync(message);
        }

        private static IdentityMessage GetWelcomeMessage(string email, string username)
        {
            //Message to return

            var message = new IdentityMessage
            {
                Destination = email,
                Subject = $"{username}, Welcome to Belnevan"
            };

            //Read Html File

            var path = GetTemplatePath("welcometobelnevan.html");

            // File.ReadAllText throws if the file can't be read, and nothing is sent in that case.
            var html = File.ReadAllText(path);
            html = html.Replace("{username}", WebUtility.HtmlEncode(username));
            message.Body = html;
            return message;
        }

        /// <summary>
        /// Templates are read from the location named by the email-templates-location setting.
        /// </summary>
        private static string GetTemplatePath(string fileName)
        {
            // Path.Combine throws ArgumentNullException when the setting is missing.
            return Path.Combine(ConfigurationManager.AppSettings["email-templates-location"], fileName);
        }

        public async void SendInviteEmailMessage(UserConversations user, string email)
        {
            var message = new IdentityMessage {Destination = email};
            var username = Utility.GetUserNameOfEmail(email);
            message.Subject = $"{username}: {user.GetName()} vous invite à rejoindre Evrifen\u200F";

            using (var webClient = new WebClient())
            {
                message.Body = webClient.DownloadString(GetTemplatePath("invitation.html"))
                    .Replace("{invite_username}", WebUtility.HtmlEncode(user.GetName()))
                    .Replace("{invite_useremail}", WebUtility.HtmlEncode(user.Email?.Email))
                    .Replace("{username}", WebUtility.HtmlEncode(username));
            }
            await _emailService.SendAsync(message);
        }
    }
}
