using System;
using System.IO;
using System.Text;
using GarneTix.ExchangeAutoresponder.Agent;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.LibraryCommon;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;
using Xunit;

// The parts share one data folder and WinForms wants one UI thread: run the tests one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarneTix.Tests
{
    /// <summary>
    /// The agent's environment with the clock set by the test.
    /// </summary>
    public class FixedTimeEnvContext : EnvContext
    {
        public DateTime Now = DateTime.Now;
        public override DateTime DateTimeNow { get { return Now; } }
    }

    public static class TestData
    {
        public static readonly string Dir = DEFS.GetApplicationDirectoryPath();

        /// <summary>
        /// Empties the data folder and gives the agent's context a fresh counter and clock.
        /// </summary>
        public static FixedTimeEnvContext Reset()
        {
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
            Directory.CreateDirectory(Dir);
            var env = new FixedTimeEnvContext();
            var context = (ContextAdapter)Context.Instance;
            context.Add(typeof(IEnvContext), env);
            context.Add(typeof(VariablesInTimeCounter), new VariablesInTimeCounter());
            return env;
        }

        public static EmailMessage Message(string headers, string body = "Hello")
        {
            var text = headers.Trim().Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n\r\n" + body + "\r\n";
            return EmailMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }

        public static Rule Rule(params IRequirement[] conditions)
        {
            var rule = new Rule();
            rule.Conditions.Items.AddRange(conditions);
            rule.Template.Content = "Thanks for your email.";
            rule.AutoreplyDesc.Sender.Type = ExchangeAutoresponder.Library.AutoReply.SenderType.CUSTOM;
            rule.AutoreplyDesc.Sender.Address = "desk@corp.example";
            rule.Protection.Active = false;
            return rule;
        }

        public static Settings Save(params Rule[] rules)
        {
            var settings = new Settings();
            settings.Rules.Items.AddRange(rules);
            new SettingsWriter(DEFS.APP_VERSION, settings).Proceed();
            return settings;
        }

        /// <summary>
        /// Runs the agent on the message as Exchange does: factory, agent, submitted event.
        /// </summary>
        public static SmtpServer RunAgent(MailItem mailItem)
        {
            var server = new SmtpServer();
            new ZENVIVOAgentFactory().CreateAgent(server).RaiseSubmittedMessage(mailItem);
            return server;
        }
    }
}
