// Stand-in for the SendGrid v6 client (SendGridMessage, Web), which no package registry serves
// here; the SendGrid service can't be reached either. Web hands each message to
// System.Net.Mail.SmtpClient, which writes it as one .eml file into the pickup folder named by the
// app setting "mail-pickup-directory", in UTF-8 as it is written.
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Threading.Tasks;

namespace SendGrid
{
    public class SendGridMessage
    {
        public List<string> To { get; } = new List<string>();
        public MailAddress From { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Html { get; set; }

        public void AddTo(string address)
        {
            To.Add(address);
        }
    }

    public class Web
    {
        private readonly NetworkCredential _credentials;

        public Web(NetworkCredential credentials)
        {
            _credentials = credentials;
        }

        public async Task DeliverAsync(SendGridMessage message)
        {
            var directory = ConfigurationManager.AppSettings["mail-pickup-directory"];
            Directory.CreateDirectory(directory);
            using (var mail = new MailMessage { From = message.From, Subject = message.Subject, Body = message.Text, BodyEncoding = Encoding.UTF8, BodyTransferEncoding = TransferEncoding.EightBit })
            using (var client = new SmtpClient
            {
                DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
                DeliveryFormat = SmtpDeliveryFormat.International,
                PickupDirectoryLocation = Path.GetFullPath(directory),
                Credentials = _credentials
            })
            {
                message.To.ForEach(mail.To.Add);
                var html = AlternateView.CreateAlternateViewFromString(message.Html, Encoding.UTF8, "text/html");
                html.TransferEncoding = TransferEncoding.EightBit;
                mail.AlternateViews.Add(html);
                await client.SendMailAsync(mail);
            }
        }
    }
}
