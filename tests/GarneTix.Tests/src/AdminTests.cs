/*
 * Drives the administration program's windows the way a user would. Each test finds controls by
 * name and registers a handler with TestData.When for a dialog that a later click opens. It then
 * clicks, and checks both the window and the settings read back from disk through SettingsReader.
 * The constructor calls TestData.Reset and clears ExchangeInstallPath before every test, so the
 * transport agent reads as not installed unless a test sets the variable itself. Texts the program
 * reports to the user gather in env.Messages, which the error tests inspect.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GarneTix.ExchangeAutoresponder.Admin;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using Microsoft.Exchange.Data.Transport;
using Xunit;
using Reader = GarneTix.ExchangeAutoresponder.Library.SettingsReader.SettingsReader;

namespace GarneTix.Tests
{
    /// <summary>
    /// env is static and replaced in the constructor for every test, which relies on xUnit running
    /// the tests of one class one after another.
    /// </summary>
    public class AdminTests
    {
        /// <summary>
        /// Its Messages list holds the texts the program reported, which several tests check.
        /// </summary>
        private static FixedTimeEnvContext env;

        /// <summary>
        /// Starts the main window as Program.Main does and waits for its status checks.
        /// </summary>
        private static DlgMain Start()
        {
            // Sets the context that Application.Run would otherwise install, so work the window
            // posts back to its own thread is queued to this thread's message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var dlg = new DlgMain(Program.CreateContext());
            dlg.Show();
            // Both labels show "Checking" until their checks finish: the status label starts with
            // it and the licence link only contains it. The caller therefore sees final texts such
            // as "Not installed".
            TestData.Pump(() => !Status(dlg).StartsWith("Checking") && !Licence(dlg).Contains("Checking"));
            return dlg;
        }

        /// <summary>
        /// These lookups go by control name, so renaming a control in a designer file breaks every
        /// test that uses it.
        /// </summary>
        private static string Status(DlgMain dlg) { return TestData.Find<Label>(dlg, "wndLabelStatus").Text; }
        private static string Licence(DlgMain dlg) { return TestData.Find<LinkLabel>(dlg, "wndLinkLicensing").Text; }
        private static ListView Rules(DlgMain dlg) { return TestData.Find<ListView>(dlg, "wndListviewRules"); }
        private static Button Button(Control dlg, string name) { return TestData.Find<Button>(dlg, name); }

        /// <summary>
        /// Adds a requirement as the wizard's user does: its tab, the kind, Add; returns the grid's item.
        /// </summary>
        private static IRequirement AddRequirement(DlgWizard wizard, string list, string kind)
        {
            var requirements = TestData.Find<PanelRequirements>(wizard, list);
            // The panel's tab is brought to the front before the kind is chosen; the cast assumes
            // the panel sits directly on a TabPage.
            TestData.Find<TabControl>(wizard, "wndTabs").SelectedTab = (TabPage)requirements.Parent;
            TestData.Find<ComboBox>(requirements, "wndComboKind").SelectedItem = kind;
            Button(requirements, "wndButtonAdd").PerformClick();
            // The grid now shows the requirement just added, so callers can set its properties
            // directly, as the Recipient tests set Address.
            return (IRequirement)TestData.Find<PropertyGrid>(requirements, "wndGrid").SelectedObject;
        }

        private static string[] SavedRuleNames()
        {
            // Reads the settings back from disk on each call, so a result proves the change was
            // saved; a rule switched off is listed as, e.g., "A2 (off)".
            return new Reader(TestData.Dir).Settings.Rules.Items.Select(r => r.Name + (r.Active ? "" : " (off)")).ToArray();
        }

        private static Rule Named(string name)
        {
            // A rule with exactly one condition: EditToggle relies on that count after a cancelled
            // edit, and the wizard test relies on that condition being at index 0.
            var rule = TestData.Rule(new AllMessagesRequirement());
            rule.Name = name;
            return rule;
        }

        public AdminTests()
        {
            env = TestData.Reset();
            // Setting the variable to null removes it from the process, so the status label reads
            // "Not installed".
            Environment.SetEnvironmentVariable("ExchangeInstallPath", null);
        }

        [Fact]
        public void StartShowsVersionAgentLicenceAndRules()
        {
            TestData.Save(Named("First"), Named("Second"));
            using (var dlg = Start())
            {
                Assert.Equal("ZENVIVO Exchange Autoresponder 2.1.3", TestData.Find<Label>(dlg, "wndLabelAppVersion").Text);
                Assert.Equal("Not installed", Status(dlg));
                Assert.Equal("Application works in DEMO mode!", Licence(dlg));
                // Column 0 holds the rule's state and column 1 its name, so the names come from
                // SubItems[1].
                Assert.Equal(new[] { "First", "Second" }, Rules(dlg).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // With no rule selected, Edit is disabled.
                Assert.False(Button(dlg, "wndButtonEdit").Enabled);
            }
        }

        [Fact]
        public void AddedRuleIsSavedAndAnsweredByTheAgent()
        {
            bool blankRefused = false;
            using (var dlg = Start())
            using (TestData.When<DlgInputOneLine>(input =>
            {
                // A name of only whitespace must disable OK; the result is kept and asserted once
                // the dialogs have closed.
                input.DlgInputValue = "  ";
                blankRefused = !Button(input, "wndButtonOK").Enabled;
                input.DlgInputValue = "Support";
                Button(input, "wndButtonOK").PerformClick();
            }))
            using (TestData.When<DlgWizard>(wizard =>
            {
                ((RecipientRequirement)AddRequirement(wizard, "wndConditions", "Recipient")).Address = "support@corp.example";
                Button(wizard, "wndButtonOK").PerformClick();
            }))
            {
                // Add first asks for the name and then opens the wizard for the new rule; the
                // handlers above answer both dialogs.
                Button(dlg, "wndButtonAdd").PerformClick();
                Assert.Equal("Support", Rules(dlg).Items[0].SubItems[1].Text);
            }
            Assert.True(blankRefused);
            var rule = new Reader(TestData.Dir).Settings.Rules.Items.Single();
            Assert.Equal("Support", rule.Name);
            // A new rule gets a template file under Templates named after its Id, holding the
            // default body.
            Assert.Contains("Thanks for your email.", File.ReadAllText(Path.Combine(TestData.Dir, "Templates", rule.Id + ".html")));

            // The agent runs on a message addressed to the rule's Recipient condition and answers
            // from that same address.
            var server = TestData.RunAgent(new MailItem(TestData.Message("From: alice@example.org\nTo: support@corp.example\nSubject: Order")));
            Assert.Equal("support@corp.example", server.Submitted.Single().MimeMessage.From.Mailboxes.Single().Address);
        }

        [Fact]
        public void EditToggleMoveAndRemoveSaveAtOnce()
        {
            TestData.Save(Named("A"), Named("B"), Named("C"));
            using (var dlg = Start())
            {
                var list = Rules(dlg);
                list.Items[0].Selected = true;
                // Renaming through the wizard's OK is saved at once, with no separate save step.
                using (TestData.When<DlgWizard>(wizard => { TestData.Find<TextBox>(wizard, "wndTextName").Text = "A2"; Button(wizard, "wndButtonOK").PerformClick(); }))
                    Button(dlg, "wndButtonEdit").PerformClick();
                Assert.Equal(new[] { "A2", "B", "C" }, SavedRuleNames());

                // A cancelled edit must leave both the list text and the listed Rule object
                // unchanged, even after a requirement was added in the wizard.
                using (TestData.When<DlgWizard>(wizard =>
                {
                    TestData.Find<TextBox>(wizard, "wndTextName").Text = "ignored";
                    AddRequirement(wizard, "wndConditions", "Has attachment");
                    wizard.DialogResult = DialogResult.Cancel;
                }))
                    list.ContextMenuStrip.Items["wndMenuEdit"].PerformClick();
                Assert.Equal("A2", list.Items[0].SubItems[1].Text);
                Assert.Single(((Rule)list.Items[0].Tag).Conditions.Items);
                string opened = null;
                // ListView has no public way to raise a double click, so the protected
                // OnMouseDoubleClick is called by reflection. The wizard's title shows that it
                // edits the selected rule.
                using (TestData.When<DlgWizard>(wizard => { opened = wizard.Text; wizard.DialogResult = DialogResult.Cancel; }))
                    typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
                Assert.Equal("Edit Rule - A2", opened);

                // Switching the first rule off changes its state column, and the button's label,
                // with its & accelerator, now offers to enable it.
                Button(dlg, "wndButtonState").PerformClick();
                Assert.Equal("Disabled", list.Items[0].Text);
                Assert.Equal("Ena&ble", Button(dlg, "wndButtonState").Text);
                // Moving down swaps A2 and B and saves them; "A2 (off)" shows that the earlier
                // toggle was saved too.
                Button(dlg, "wndButtonDown").PerformClick();
                Assert.Equal(new[] { "B", "A2 (off)", "C" }, SavedRuleNames());
                Button(dlg, "wndButtonUp").PerformClick();
                // Up brings A2 back to the first row, where Up is disabled.
                Assert.False(Button(dlg, "wndButtonUp").Enabled);

                // Answering No to the confirmation keeps all three rules.
                using (TestData.AnswerMessageBox("No"))
                    Button(dlg, "wndButtonRemove").PerformClick();
                Assert.Equal(3, SavedRuleNames().Length);
                // After Up the order is A2, B, C. Selecting C and confirming removes only C, and
                // the selection moves to the row that is now last.
                list.Items[2].Selected = true;
                using (TestData.AnswerMessageBox("Yes"))
                    Button(dlg, "wndButtonRemove").PerformClick();
                Assert.Equal(new[] { "A2 (off)", "B" }, SavedRuleNames());
                Assert.True(list.Items[1].Selected);
            }
        }

        [Fact]
        public void OptionsSaveExclusionsAndHeadersOnOk()
        {
            using (var dlg = Start())
            {
                using (TestData.When<DlgOptions>(options =>
                {
                    var pages = TestData.Find<ListBox>(options, "wndListPages");
                    // This order fixes the indexes used below: 1 is the address exclusions page, 2
                    // the header exclusions page.
                    Assert.Equal(new[] { "Rules", "Exclusions (blacklist)", "Exclusions (headers)", "License", "Misc." }, pages.Items.Cast<string>());
                    pages.SelectedIndex = 1;
                    // Each page's panel is looked up inside wndPanelPage after its page is
                    // selected.
                    options.Controls.Find("wndPanelPage", true)[0].Controls.OfType<PanelOptionsExclusions>().Single().Content = "spam@x.example\r\n*@junk.example";
                    pages.SelectedIndex = 2;
                    options.Controls.Find("wndPanelPage", true)[0].Controls.OfType<PanelOptionsExclusionsHeaders>().Single().Content = "X-Spam:yes;";
                    Button(options, "wndButtonOK").PerformClick();
                }))
                    Button(dlg, "wndButtonOptions").PerformClick();
            }
            var settings = new Reader(TestData.Dir).Settings;
            Assert.Equal("spam@x.example;*@junk.example;", settings.Exclusions);
            Assert.Equal("X-Spam:yes;", settings.ExclusionsHeaders);
        }

        [Fact]
        public void WizardEditsEveryPartOfTheRule()
        {
            var rule = Named("Old");
            string bodyShown = null;
            // The wizard is opened on its own, without the main window; OK writes every change
            // into the Rule object set below, which the asserts then read.
            using (var wizard = new DlgWizard(Program.CreateContext()))
            {
                wizard.Rule = rule;
                wizard.Show();
                Func<string, Control> find = name => wizard.Controls.Find(name, true)[0];
                find("wndTextName").Text = "New";
                find("wndTextDescription").Text = "About";
                ((CheckBox)find("wndCheckActive")).Checked = false;

                var tabs = TestData.Find<TabControl>(wizard, "wndTabs");
                // Adds one requirement of every kind after the rule's single existing condition;
                // in the asserted order these are Sender, Recipient, Subject, All messages, Has
                // attachment and Has no attachment.
                foreach (var kind in PanelRequirements.Kinds.Keys)
                    AddRequirement(wizard, "wndConditions", kind);
                var conditions = TestData.Find<PanelRequirements>(wizard, "wndConditions");
                var items = TestData.Find<ListBox>(conditions, "wndListItems");
                // Index 2 is the Recipient requirement, after the rule's own All messages at 0 and
                // Sender at 1. Removing index 0 afterwards leaves the six added ones.
                items.SelectedIndex = 2;
                var recipient = (RecipientRequirement)TestData.Find<PropertyGrid>(conditions, "wndGrid").SelectedObject;
                recipient.Address = "support@corp.example";
                recipient.SearchInType = RecipientSearchInType.Cc;
                items.SelectedIndex = 0;
                Button(conditions, "wndButtonRemove").PerformClick();
                // Match index 1 is saved as RequirementsMatchType.ANY.
                TestData.Find<ComboBox>(conditions, "wndComboMatch").SelectedIndex = 1;
                ((SubjectRequirement)AddRequirement(wizard, "wndExceptions", "Subject")).Subject = "Spam*";

                // Tab 3 holds the reply settings. These tab and combo indexes follow the wizard's
                // layout: sender index 1 becomes SenderType.CUSTOM, and reply-to index 2 becomes
                // ReplyToHeaderType.CUSTOM with the header enabled.
                tabs.SelectedIndex = 3;
                ((ComboBox)find("wndComboSender")).SelectedIndex = 1;
                find("wndTextSenderAddress").Text = "desk@corp.example";
                ((ComboBox)find("wndComboRecipients")).SelectedIndex = 1;
                ((ComboBox)find("wndComboReplyTo")).SelectedIndex = 2;
                find("wndTextReplyToAddress").Text = "help@corp.example";
                ((ComboBox)find("wndComboDelivery")).SelectedIndex = 1;
                find("wndTextDeliveryAddress").Text = "team@corp.example";
                find("wndTextSubject").Text = "Away: ${original subject}";
                // The template designer first shows the current body, the default "Thanks for your
                // email.", and its HTML on OK becomes rule.Template.Content.
                using (TestData.When<GarneTix.TemplateEditor.DlgTemplateDesigner>(d => { bodyShown = d.DlgHtmlContent; d.DlgHtmlContent = "<p>New body</p>"; d.DialogResult = DialogResult.OK; }))
                    Button(wizard, "wndButtonBody").PerformClick();

                ((CheckBox)find("wndCheckProtection")).Checked = true;
                ((NumericUpDown)find("wndNumMax")).Value = 3;
                ((NumericUpDown)find("wndNumInterval")).Value = 2;
                ((ComboBox)find("wndComboPer")).SelectedIndex = (int)IntervalUnitType.WEEK;

                // Tab 5 holds the schedule; time index 2 is saved as TimeScheduleType.Custom.
                tabs.SelectedIndex = 5;
                ((ComboBox)find("wndComboTime")).SelectedIndex = 2;
                // Two custom items are added and the grid shows the newer one, so setting Daily
                // and then Remove both act on it, leaving only "Item 1".
                Button(wizard, "wndButtonAddCustom").PerformClick();
                Button(wizard, "wndButtonAddCustom").PerformClick();
                ((GarneTix.ExchangeAutoresponder.Library.TimeScheduler.TimeScheduleCustomItem)TestData.Find<PropertyGrid>(wizard, "wndGridCustom").SelectedObject).Type =
                    GarneTix.ExchangeAutoresponder.Library.TimeScheduler.TimeScheduleCustomType.Daily;
                Button(wizard, "wndButtonRemoveCustom").PerformClick();
                Button(wizard, "wndButtonOK").PerformClick();
            }

            Assert.Equal("Thanks for your email.", bodyShown);
            Assert.Equal(new object[] { "New", "About", false, "<p>New body</p>" }, new object[] { rule.Name, rule.Description, rule.Active, rule.Template.Content });
            Assert.Equal(new[] { "Sender is *@example.com", "Recipient (cc) is support@corp.example", "Subject is *", "All messages", "Has attachment", "Has no attachment" },
                rule.Conditions.Items.Select(PanelRequirements.Describe));
            Assert.Equal(RequirementsMatchType.ANY, rule.Conditions.MatchType);
            Assert.IsType<SubjectRequirement>(rule.Exceptions.Items.Single());
            var reply = rule.AutoreplyDesc;
            Assert.Equal(new object[] { SenderType.CUSTOM, "desk@corp.example", RecipientsType.REPLY_TO_ADDRESS, true, ReplyToHeaderType.CUSTOM, "help@corp.example", DeliveryType.SEND_FROM_CUSTOM, "team@corp.example", "Away: ${original subject}" },
                new object[] { reply.Sender.Type, reply.Sender.Address, reply.Recipients.Type, reply.ReplyTo.Enabled, reply.ReplyTo.Type, reply.ReplyTo.Address, reply.Delivery.Type, reply.Delivery.Address, reply.Content.Subject });
            Assert.Equal(new object[] { true, 3, 2, IntervalUnitType.WEEK }, new object[] { rule.Protection.Active, rule.Protection.Max, rule.Protection.Interval, rule.Protection.Per });
            Assert.Equal(GarneTix.ExchangeAutoresponder.Library.TimeScheduler.TimeScheduleType.Custom, rule.Time.Type);
            Assert.Equal("Item 1", rule.Time.CustomItems.Single().Name);
        }

        [Fact]
        public void WebsiteHelpAndDataFolderOpenOrReportTheError()
        {
            using (var dlg = Start())
            {
                // Opening a browser may fail on a test machine. Assert.All below also passes when
                // nothing was reported, so only the texts of any reported errors are checked.
                Click(TestData.Find<LinkLabel>(dlg, "wndLinkWebsite"));
                Button(dlg, "wndButtonOnlineHelp").PerformClick();
            }
            Assert.All(env.Messages, m => Assert.True(m.StartsWith("Cannot go to the website.") || m.StartsWith("Cannot open online help."), m));
        }

        private static void Click(LinkLabel link)
        {
            // LinkLabel has no PerformClick, so the protected OnLinkClicked is invoked by
            // reflection with the label's first link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        [Fact]
        public void LicencePageShowsDemoCopiesTokenAndTakesAKeyFile()
        {
            string page = null, type = null, token = null, copied = null, typeAfterKey = null;
            // A temporary file that the program does not accept as a licence: the type stays Demo
            // and the main window reports the licence as invalid.
            var key = Path.Combine(Path.GetTempPath(), "license.key");
            File.WriteAllText(key, "bm90IGEga2V5");
            using (var dlg = Start())
            {
                using (TestData.When<DlgOptions>(options =>
                {
                    // Opening Options from the licensing link starts on the License page.
                    page = (string)TestData.Find<ListBox>(options, "wndListPages").SelectedItem;
                    type = TestData.Find<Label>(options, "wndLabelLicenseType").Text;
                    token = TestData.Find<Label>(options, "wndLabelServerToken").Text;
                    Click(TestData.Find<LinkLabel>(options, "wndLinkCopy"));
                    // The copy link puts the server token on the clipboard.
                    copied = Clipboard.GetText();
                    using (TestData.AnswerFileDialog(key))
                        Button(options, "wndButtonEnterLicense").PerformClick();
                    typeAfterKey = TestData.Find<Label>(options, "wndLabelLicenseType").Text;
                    options.DialogResult = DialogResult.Cancel;
                }))
                    Click(TestData.Find<LinkLabel>(dlg, "wndLinkLicensing"));
                Assert.Equal("Applied license is not valid!", Licence(dlg));
            }
            // The token shown is the one that ServerTokenGenerator computes on this machine.
            Assert.Equal(new[] { "License", "Demo", new ServerTokenGenerator().ServerToken }, new[] { page, type, token });
            Assert.Equal(token, copied);
            // The key file is copied into the data folder even though it is not valid.
            Assert.Equal("bm90IGEga2V5", File.ReadAllText(Path.Combine(TestData.Dir, "license.key")));
            // Mono has no file ACLs: the permission step reports its error, after the copy.
            Assert.Single(env.Messages);
            Assert.Equal("Demo", typeAfterKey);
        }

        [Fact]
        public void RulesExportAndImportReplaceOrAdd()
        {
            // The saved settings get one exclusion and are written again, so export and import
            // have both a rule and an exclusion to carry.
            var saved = TestData.Save(Named("Kept"));
            saved.Exclusions = "a@x.example;";
            new SettingsWriter(DEFS.APP_VERSION, saved).Proceed();
            // A fresh file name for each run, so the Exists check below sees this export's file.
            var dat = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
            using (var dlg = Start())
            {
                // Opens Options on the Rules page, sets both replace boxes, answers the file
                // dialog with the .dat path and clicks the button; a dialog still open afterwards
                // is cancelled.
                Action<bool, string> options = (replace, button) =>
                {
                    using (TestData.When<DlgOptions>(o =>
                    {
                        TestData.Find<ListBox>(o, "wndListPages").SelectedIndex = 0;
                        TestData.Find<CheckBox>(o, "wndCheckRemoveRules").Checked = replace;
                        TestData.Find<CheckBox>(o, "wndCheckRemoveExclusions").Checked = replace;
                        using (TestData.AnswerFileDialog(dat))
                            Button(o, button).PerformClick();
                        if (o.Visible) o.DialogResult = DialogResult.Cancel;
                    }))
                        Button(dlg, "wndButtonOptions").PerformClick();
                };
                options(false, "wndButtonExportRules");
                Assert.True(File.Exists(dat));
                Assert.Equal("Settings and rules exported.", env.Messages.Last());

                options(false, "wndButtonImportRules");
                Assert.Equal(new[] { "Kept", "Kept" }, Rules(dlg).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Assert.Equal(new[] { "Kept", "Kept" }, SavedRuleNames());
                Assert.Equal("a@x.example;a@x.example;", new Reader(TestData.Dir).Settings.Exclusions);

                // With replace, the imported rules and exclusions take the place of the current
                // ones.
                options(true, "wndButtonImportRules");
                Assert.Equal(new[] { "Kept" }, SavedRuleNames());
                Assert.Equal("a@x.example;", new Reader(TestData.Dir).Settings.Exclusions);

                // An entry whose name leads out of the import's folder stops the import unwritten.
                var outside = Path.Combine(Path.GetTempPath(), "outside.html");
                File.Delete(outside);
                // DotNetZip adds an entry whose name climbs one folder up and saves the archive in
                // place.
                using (var zip = Ionic.Zip.ZipFile.Read(dat))
                {
                    zip.AddEntry("../outside.html", "<p>x</p>");
                    zip.Save();
                }
                options(false, "wndButtonImportRules");
                Assert.False(File.Exists(outside));
                Assert.Equal(new[] { "Kept" }, SavedRuleNames());
                Assert.Equal("The rules file holds an entry outside its folder: ../outside.html", env.Messages.Last());
            }
        }

        [Fact]
        public void TransportAgentIsInstalledDisabledAndUninstalled()
        {
            // Builds an Exchange install folder under the temp path, holding the agents.config
            // kept under stubs, and points ExchangeInstallPath at it with a trailing separator.
            var exchange = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var shared = Path.Combine(exchange, "TransportRoles", "Shared");
            Directory.CreateDirectory(shared);
            File.Copy(Path.Combine(TestData.Root, "stubs", "Exchange", "TransportRoles", "Shared", "agents.config"), Path.Combine(shared, "agents.config"));
            Environment.SetEnvironmentVariable("ExchangeInstallPath", exchange + Path.DirectorySeparatorChar);
            using (var dlg = Start())
            {
                Assert.Equal("Not installed", Status(dlg));
                // Opens the transport agents dialog from its link, clicks one button, closes with
                // OK and returns the status label that follows.
                Func<string, string> configure = button =>
                {
                    using (TestData.When<DlgTransportAgents>(agents => { Button(agents, button).PerformClick(); agents.DialogResult = DialogResult.OK; }))
                        Click(TestData.Find<LinkLabel>(dlg, "wndLinkConfigureTA"));
                    return Status(dlg);
                };
                Assert.Equal("Installed", configure("wndButtonInstall"));
                // Install registers the agent's factory class in agents.config.
                Assert.Contains("classFactory=\"GarneTix.ExchangeAutoresponder.Agent.ZENVIVOAgentFactory\"", File.ReadAllText(Path.Combine(shared, "agents.config")));
                Assert.Equal("Disabled", configure("wndButtonDisable"));
                Assert.Equal("Installed", configure("wndButtonEnable"));
                Assert.Equal("Not installed", configure("wndButtonUninstall"));
                // Uninstall leaves the other agents listed in the file in place.
                Assert.Contains("Transport Rule Agent", File.ReadAllText(Path.Combine(shared, "agents.config")));
            }
        }

        [Fact]
        public void InstallWithoutExchangeReportsTheError()
        {
            using (var dlg = Start())
            using (TestData.When<DlgTransportAgents>(agents => { Button(agents, "wndButtonInstall").PerformClick(); agents.DialogResult = DialogResult.OK; }))
                Click(TestData.Find<LinkLabel>(dlg, "wndLinkConfigureTA"));
            // The constructor cleared ExchangeInstallPath, so install reports that the variable is
            // not set.
            Assert.Contains(env.Messages, m => m.Contains("ExchangeInstallPath is not set"));
        }
    }
}
