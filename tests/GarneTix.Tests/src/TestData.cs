using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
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
    /// The agent's environment with the clock set by the test; message boxes are recorded.
    /// </summary>
    public class FixedTimeEnvContext : EnvContext
    {
        public DateTime Now = DateTime.Now;
        public List<string> Messages = new List<string>();
        public override DateTime DateTimeNow { get { return Now; } }

        public override DialogResult MessageBoxShow(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Messages.Add(text);
            return DialogResult.OK;
        }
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

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Acts once on the next visible form of type T that is ready, e.g. a modal dialog.
        /// </summary>
        public static System.Windows.Forms.Timer When<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (ready == null || ready(f)));
                if (form == null) return;
                timer.Stop();
                act(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the next message box by its button, e.g. "Yes".
        /// </summary>
        public static System.Windows.Forms.Timer AnswerMessageBox(string button)
        {
            return When<Form>(f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick(), f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// Answers the next file dialog with the path, as a user types it and presses Open or Save.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerFileDialog(string path)
        {
            return When<Form>(f =>
            {
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().First(b => new[] { "Open", "Save" }.Contains(b.Text.Replace("&", ""))).PerformClick();
            }, f => All(f).OfType<Button>().Any(b => new[] { "Open", "Save" }.Contains(b.Text.Replace("&", ""))));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// The checkout's root folder.
        /// </summary>
        public static string Root
        {
            get
            {
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "GarneTix.slnx"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return dir;
            }
        }

        /// <summary>
        /// Handles the UI's pending events until the condition holds (10 s at most).
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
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
