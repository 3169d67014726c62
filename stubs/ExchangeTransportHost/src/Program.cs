// Stand-in for Exchange's transport service: it loads the agent through its factory, hands it one
// message read from an .eml file as Exchange does on submission, and prints what the agent did.
using System;
using System.IO;
using GarneTix.ExchangeAutoresponder.Agent;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;

namespace ExchangeTransportHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: ExchangeTransportHost.exe <message.eml>");
                return 2;
            }

            var server = new SmtpServer();
            MailItem mailItem;
            using (var stream = File.OpenRead(args[0]))
            {
                mailItem = new MailItem(EmailMessage.Load(stream));
            }

            new ZENVIVOAgentFactory().CreateAgent(server).RaiseSubmittedMessage(mailItem);

            Console.WriteLine("submitted replies: {0}", server.Submitted.Count);
            foreach (var reply in server.Submitted)
            {
                Console.WriteLine("----- reply");
                Console.WriteLine(reply.MimeMessage.ToString());
            }
            Console.WriteLine("----- original message headers");
            foreach (var header in mailItem.Message.MimeDocument.RootPart.Headers)
            {
                Console.WriteLine("{0}: {1}", header.Name, header.Value);
            }
            return 0;
        }
    }
}
