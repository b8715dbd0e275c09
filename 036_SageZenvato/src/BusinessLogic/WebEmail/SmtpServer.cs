/*
 * Describes one SMTP endpoint and sends mail over SMTP. Send ignores this instance's Host, Port
 * and UseSSL and uses the account's SelectedServer instead, logging in with the account's user
 * name and decrypted password.
 */
using System.Net;
using System.Net.Mail;


namespace Sage.Zenvato.BusinessLogic.WebEmail
{
    public class SmtpServer
    {
        public string Name { get; set; }
        public string Host { get; set; }

        public int Port { get; set; }

        public bool UseSSL { get; set; }

        public void Send(EmailAccount account, MailMessage message)
        {
            using (SmtpClient client = new SmtpClient(account.SelectedServer.Host, account.SelectedServer.Port))
            {
                // SmtpClient.Timeout is in milliseconds, so 10000 gives the blocking Send call a
                // 10-second limit.
                client.Timeout = 10000;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.EnableSsl = account.SelectedServer.UseSSL;
                client.Credentials = new NetworkCredential(account.UserName, account.GetDecryptedPassword());
                client.Send(message);
            }
        }
    }
}
