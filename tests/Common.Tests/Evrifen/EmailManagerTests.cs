/*
 * Tests EmailManager sends by reading the message files it leaves in the mail-pickup directory.
 * Each send is checked for its recipient, its subject and its filled, HTML-encoded body.
 * WaitForMail polls because the sends are not awaited.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common.SharedObject.Conversations;
using Evrifen;
using MongoDB.Bson;
using Xunit;

namespace Common.Tests.Evrifen
{
    public class EmailManagerTests
    {
        // The sends are not awaited by their callers: the test waits for the message file.
        private static string WaitForMail(string recipient)
        {
            // Up to 100 tries 100 ms apart, about 10 seconds, before the TimeoutException.
            for (var i = 0; i < 100; i++, Thread.Sleep(100))
            {
                // Unfolds header lines (CRLF followed by a space becomes a space), keeps mails to
                // this recipient, and takes only files ending in "--", which the test treats as
                // complete.
                var mails = Directory.Exists("mail-pickup")
                    ? Directory.GetFiles("mail-pickup", "*.eml").Select(a => File.ReadAllText(a).Replace("\r\n ", " ")).Where(a => a.Contains("To: " + recipient) && a.TrimEnd().EndsWith("--")).ToList()
                    : new System.Collections.Generic.List<string>();
                if (mails.Any())
                    return Assert.Single(mails);
            }
            throw new TimeoutException("no mail to " + recipient);
        }

        [Fact]
        public void EachSendLeavesOneMailWithItsRecipientSubjectAndFilledBody()
        {
            var welcome = Unique.Name("welcome") + "@mail.test";
            EmailManager.Instance.SendWelcomeEmail(welcome, "Tom & Jerry");
            var mail = WaitForMail(welcome);
            // The subject keeps the raw ampersand, while the body encodes it as &amp;.
            Assert.Contains("Subject: Tom & Jerry, Welcome to Belnevan", mail);
            Assert.Contains("Welcome to Belnevan, Tom &amp; Jerry!", mail);

            var admin = Unique.Name("admin") + "@mail.test";
            EmailManager.Instance.SendException(admin, "NullReferenceException at Parse");
            mail = WaitForMail(admin);
            Assert.Contains("Subject: Exception", mail);
            Assert.Contains("NullReferenceException at Parse", mail);

            var user = new UserConversations { Id = ObjectId.GenerateNewId().ToString(), Name = "Léa <Martin>", Email = new EmailEntity { Email = Unique.Name("lea") + "@mail.test" } };
            EmailManager.Instance.SendActivateEmailMessage(user);
            mail = WaitForMail(user.Email.Email);
            Assert.Contains("Subject: Léa <Martin>: Activer votre email", mail);
            // The activation link ends with the user Id followed by a closing quote.
            Assert.Contains("activate?userid=" + user.Id + "\"", mail);

            var invited = Unique.Name("paul.durand") + "@mail.test";
            EmailManager.Instance.SendInviteEmailMessage(user, invited);
            mail = WaitForMail(invited);
            // The invited person is greeted by the local part of their address.
            Assert.Contains($"Subject: {invited.Split('@')[0]}: Léa <Martin> vous invite à rejoindre Evrifen", mail);
            Assert.Contains($"Bonjour {invited.Split('@')[0]},", mail);
            // The body encodes é as &#233; and the angle brackets as entities.
            Assert.Contains($"L&#233;a &lt;Martin&gt; ({user.Email.Email}) vous invite", mail);
        }
    }
}
