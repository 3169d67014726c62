// Stand-in for Exchange's transport service: it loads the agent through its factory, hands it the
// messages read from one or more .eml files, in order and in one process, as Exchange does on
// submission, and prints what the agent did with each.
using System;
using System.IO;
using System.Linq;
using GarneTix.ExchangeAutoresponder.Agent;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;

namespace ExchangeTransportHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !args.All(File.Exists))
            {
                Console.Error.WriteLine("usage: ExchangeTransportHost.exe <message.eml> [<message.eml> ...]");
                return 2;
            }

            var server = new SmtpServer();
            var agent = new ZENVIVOAgentFactory().CreateAgent(server);
            foreach (var path in args)
            {
                MailItem mailItem;
                using (var stream = File.OpenRead(path))
                {
                    mailItem = new MailItem(EmailMessage.Load(stream));
                }

                int before = server.Submitted.Count;
                agent.RaiseSubmittedMessage(mailItem);

                Console.WriteLine("===== {0}", path);
                Console.WriteLine("submitted replies: {0}", server.Submitted.Count - before);
                foreach (var reply in server.Submitted.Skip(before))
                {
                    Console.WriteLine("----- reply");
                    Console.WriteLine(reply.MimeMessage.ToString());
                }
                Console.WriteLine("----- original message headers");
                foreach (var header in mailItem.Message.MimeDocument.RootPart.Headers)
                {
                    Console.WriteLine("{0}: {1}", header.Name, header.Value);
                }
            }
            return 0;
        }
    }
}
