/*
 * Edits one rule across tabbed pages built by the Page, Row and Combo helpers. The Rule setter
 * copies every rule field into a control, and OK's click handler copies them back into the same
 * object; nothing touches the rule in between, so Cancel leaves it as it was. Enum-backed combos
 * are translated through the static arrays. The reply body is held in templateContent while the
 * designer edits it, and requirement lists and custom schedule items are edited as copies. Rule
 * must be set before the dialog is shown, since OK writes to the rule it received.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.LibraryCommon;
using GarneTix.LibraryCommon.UI;
using GarneTix.TemplateEditor;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Edits every part of a rule, one tab each. The rule changes only on OK, which needs a name.
	/// </summary>
	public class DlgWizard : BaseForm
	{
		/// <summary>
		/// Each array lists its enum values in the order of the matching combo's items, so a combo
		/// index maps to a value and back through Array.IndexOf. For example, delivery index 1 is
		/// SEND_FROM_CUSTOM. Reordering either side alone breaks the mapping.
		/// </summary>
		private static readonly SenderType[] SenderTypes = { SenderType.MESSAGE_RECIPIENT, SenderType.CUSTOM };
		private static readonly RecipientsType[] RecipientsTypes = { RecipientsType.ORIGINAL_SENDER, RecipientsType.REPLY_TO_ADDRESS };
		private static readonly DeliveryType[] DeliveryTypes = { DeliveryType.SEND_FROM_EACH, DeliveryType.SEND_FROM_CUSTOM, DeliveryType.DO_NOT_SEND };
		private static readonly TimeScheduleType[] TimeTypes = { TimeScheduleType.Continuous, TimeScheduleType.DateRange, TimeScheduleType.Custom };

		public DlgWizard(IContext context)
			: base(context)
		{
			this.context = context;
			var tabs = new TabControl { Name = "wndTabs", Dock = DockStyle.Fill };

			var general = Page(tabs, "General");
			wndTextName = Row(general, "&Name:", new TextBoxCustomContextMenu { Name = "wndTextName" });
			// Runs only after construction, when wndButtonOK exists; setting Rule fires it, so a
			// rule that has a name enables OK at once.
			wndTextName.TextChanged += delegate { wndButtonOK.Enabled = wndTextName.Text.Trim().Length > 0; };
			wndTextDescription = Row(general, "&Description:", new TextBoxCustomContextMenu { Name = "wndTextDescription" });
			// The empty label keeps the two-column grid aligned, so the check box sits in the
			// control column.
			wndCheckActive = Row(general, "", new CheckBox { Name = "wndCheckActive", Text = "&Active" });

			wndConditions = new PanelRequirements { Name = "wndConditions", Dock = DockStyle.Fill };
			tabs.TabPages.Add(new TabPage("Conditions") { Controls = { wndConditions } });
			wndExceptions = new PanelRequirements { Name = "wndExceptions", Dock = DockStyle.Fill };
			tabs.TabPages.Add(new TabPage("Exceptions") { Controls = { wndExceptions } });

			var reply = Page(tabs, "Auto reply");
			wndComboSender = Row(reply, "Sender:", Combo("wndComboSender", "Matched recipient", "Custom address"));
			wndTextSenderAddress = Row(reply, "Sender address:", new TextBoxCustomContextMenu { Name = "wndTextSenderAddress" });
			wndComboRecipients = Row(reply, "Send to:", Combo("wndComboRecipients", "Original sender", "Reply-To addresses of the original"));
			wndComboReplyTo = Row(reply, "Reply-To header:", Combo("wndComboReplyTo", "None", "Reply's sender", "Custom address"));
			wndTextReplyToAddress = Row(reply, "Reply-To address:", new TextBoxCustomContextMenu { Name = "wndTextReplyToAddress" });
			wndComboDelivery = Row(reply, "Several recipients match:", Combo("wndComboDelivery", "Send from each", "Send from a custom address", "Do not send"));
			wndTextDeliveryAddress = Row(reply, "Custom address:", new TextBoxCustomContextMenu { Name = "wndTextDeliveryAddress" });
			wndTextSubject = Row(reply, "&Subject:", new TextBoxCustomContextMenu { Name = "wndTextSubject" });
			var wndButtonBody = Row(reply, "Body:", new Button { Name = "wndButtonBody", Text = "Edit reply &body...", AutoSize = true });
			wndButtonBody.Click += new EventHandler(ButtonBody_Click);

			var protection = Page(tabs, "Loop protection");
			wndCheckProtection = Row(protection, "", new CheckBox { Name = "wndCheckProtection", Text = "&Limit replies to the same sender", AutoSize = true });
			wndNumMax = Row(protection, "At most:", new NumericUpDown { Name = "wndNumMax", Minimum = 1, Maximum = 1000 });
			wndNumInterval = Row(protection, "Within:", new NumericUpDown { Name = "wndNumInterval", Minimum = 1, Maximum = 1000 });
			// The unit combo holds the enum's names, and its index is cast straight to
			// IntervalUnitType and back. Index and value line up only while the enum's values run
			// 0, 1, 2 and on without gaps.
			wndComboPer = Row(protection, "Unit:", Combo("wndComboPer", Enum.GetNames(typeof(IntervalUnitType))));

			var time = Page(tabs, "Time schedule");
			wndComboTime = Row(time, "Schedule:", Combo("wndComboTime", "Continuous", "Date range", "Custom"));
			wndDateFrom = Row(time, "From date:", new DateTimePicker { Name = "wndDateFrom", Format = DateTimePickerFormat.Short });
			wndDateTo = Row(time, "To date:", new DateTimePicker { Name = "wndDateTo", Format = DateTimePickerFormat.Short });
			wndCheckAllDay = Row(time, "", new CheckBox { Name = "wndCheckAllDay", Text = "All &day" });
			wndTimeFrom = Row(time, "From time:", new DateTimePicker { Name = "wndTimeFrom", Format = DateTimePickerFormat.Time, ShowUpDown = true });
			wndTimeTo = Row(time, "To time:", new DateTimePicker { Name = "wndTimeTo", Format = DateTimePickerFormat.Time, ShowUpDown = true });
			var wndListCustom = new ListBox { Name = "wndListCustom", Height = 80, Dock = DockStyle.Fill, IntegralHeight = false };
			var wndGridCustom = new PropertyGrid { Name = "wndGridCustom", Height = 160, Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
			// Each custom item is labelled "Name (Type)", e.g. "Item 1 (Weekly)".
			customItems = new ListEditor<TimeScheduleCustomItem>(wndListCustom, wndGridCustom, item => string.Format("{0} ({1})", item.Name, item.Type));
			var customButtons = new FlowLayoutPanel { AutoSize = true };
			var wndButtonAddCustom = new Button { Name = "wndButtonAddCustom", Text = "Add item" };
			wndButtonAddCustom.Click += delegate { AddCustomItem(); };
			var wndButtonRemoveCustom = new Button { Name = "wndButtonRemoveCustom", Text = "Remove item" };
			wndButtonRemoveCustom.Click += delegate { customItems.RemoveSelected(); };
			customButtons.Controls.AddRange(new Control[] { wndButtonAddCustom, wndButtonRemoveCustom });
			Row(time, "Custom items:", customButtons);
			Row(time, "", wndListCustom);
			Row(time, "", wndGridCustom);

			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var wndButtonCancel = new Button { Name = "wndButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
			// Starts disabled until the name box holds non-blank text.
			wndButtonOK = new Button { Name = "wndButtonOK", Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
			wndButtonOK.Click += new EventHandler(ButtonOK_Click);
			buttons.Controls.AddRange(new Control[] { wndButtonCancel, wndButtonOK });
			Controls.AddRange(new Control[] { tabs, buttons });
			CancelButton = wndButtonCancel;
			ClientSize = new System.Drawing.Size(640, 520);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// The rule shown; OK writes the edits into this same object.
		/// </summary>
		public Rule Rule
		{
			get { return rule; }
			set
			{
				rule = value;
				wndTextName.Text = rule.Name;
				wndTextDescription.Text = rule.Description;
				wndCheckActive.Checked = rule.Active;
				wndConditions.Show(rule.Conditions);
				wndExceptions.Show(rule.Exceptions);
				var reply = rule.AutoreplyDesc;
				wndComboSender.SelectedIndex = Array.IndexOf(SenderTypes, reply.Sender.Type);
				wndTextSenderAddress.Text = reply.Sender.Address;
				wndComboRecipients.SelectedIndex = Array.IndexOf(RecipientsTypes, reply.Recipients.Type);
				// Index 0 means the header is off, whatever its type. Otherwise SENDER_ADDRESS
				// shows as 1 and any other type shows as 2, the custom address.
				wndComboReplyTo.SelectedIndex = !reply.ReplyTo.Enabled ? 0 : reply.ReplyTo.Type == ReplyToHeaderType.SENDER_ADDRESS ? 1 : 2;
				wndTextReplyToAddress.Text = reply.ReplyTo.Address;
				wndComboDelivery.SelectedIndex = Array.IndexOf(DeliveryTypes, reply.Delivery.Type);
				wndTextDeliveryAddress.Text = reply.Delivery.Address;
				wndTextSubject.Text = reply.Content.Subject;
				// Kept apart from the rule, so body edits made in the designer are lost if the
				// wizard is cancelled.
				templateContent = rule.Template.Content;
				wndCheckProtection.Checked = rule.Protection.Active;
				// NumericUpDown throws on values below its Minimum of 1, so a stored 0 is shown as
				// 1 and saved as 1 on OK.
				wndNumMax.Value = Math.Max(1, rule.Protection.Max);
				wndNumInterval.Value = Math.Max(1, rule.Protection.Interval);
				wndComboPer.SelectedIndex = (int)rule.Protection.Per;
				wndComboTime.SelectedIndex = Array.IndexOf(TimeTypes, rule.Time.Type);
				wndDateFrom.Value = rule.Time.DateRangeFrom;
				wndDateTo.Value = rule.Time.DateRangeTo;
				wndCheckAllDay.Checked = rule.Time.AllDayEnabled;
				wndTimeFrom.Value = rule.Time.TimeRangeFrom;
				wndTimeTo.Value = rule.Time.TimeRangeTo;
				// Custom items are cloned into the editor, so grid edits reach the rule only
				// through OK.
				customItems.Show(rule.Time.CustomItems);
			}
		}

		/// <summary>
		/// Runs before the form closes with DialogResult.OK, which the button carries. The rule is
		/// changed in place, so the caller sees the edits on the object it passed.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			rule.Name = wndTextName.Text.Trim();
			rule.Description = wndTextDescription.Text;
			rule.Active = wndCheckActive.Checked;
			wndConditions.Apply(rule.Conditions);
			wndExceptions.Apply(rule.Exceptions);
			var reply = rule.AutoreplyDesc;
			reply.Sender.Type = SenderTypes[wndComboSender.SelectedIndex];
			reply.Sender.Address = wndTextSenderAddress.Text.Trim();
			reply.Recipients.Type = RecipientsTypes[wndComboRecipients.SelectedIndex];
			// Choice 0 stores Enabled false with type SENDER_ADDRESS; choice 1 stores
			// SENDER_ADDRESS, and choice 2 stores CUSTOM.
			reply.ReplyTo.Enabled = wndComboReplyTo.SelectedIndex > 0;
			reply.ReplyTo.Type = wndComboReplyTo.SelectedIndex == 2 ? ReplyToHeaderType.CUSTOM : ReplyToHeaderType.SENDER_ADDRESS;
			reply.ReplyTo.Address = wndTextReplyToAddress.Text.Trim();
			reply.Delivery.Type = DeliveryTypes[wndComboDelivery.SelectedIndex];
			reply.Delivery.Address = wndTextDeliveryAddress.Text.Trim();
			reply.Content.Subject = wndTextSubject.Text;
			rule.Template.Content = templateContent;
			rule.Protection.Active = wndCheckProtection.Checked;
			rule.Protection.Max = (int)wndNumMax.Value;
			rule.Protection.Interval = (int)wndNumInterval.Value;
			rule.Protection.Per = (IntervalUnitType)wndComboPer.SelectedIndex;
			rule.Time.Type = TimeTypes[wndComboTime.SelectedIndex];
			// Only date parts are stored: 14:30 on a given day is saved as midnight of that day.
			rule.Time.DateRangeFrom = wndDateFrom.Value.Date;
			rule.Time.DateRangeTo = wndDateTo.Value.Date;
			rule.Time.AllDayEnabled = wndCheckAllDay.Checked;
			// The time pickers hand back their whole DateTime, date part included, though only the
			// time is edited.
			rule.Time.TimeRangeFrom = wndTimeFrom.Value;
			rule.Time.TimeRangeTo = wndTimeTo.Value;
			// A new list of the edited copies replaces the rule's list.
			rule.Time.CustomItems = customItems.Items.ToList();
		}

		/// <summary>
		/// Opens the template designer on the reply body; its OK keeps the new HTML.
		/// </summary>
		private void ButtonBody_Click(object sender, EventArgs e)
		{
			try
			{
				using (var dlg = new DlgTemplateDesigner(context))
				{
					// The designer gets the name and description as typed now, not as stored in
					// the rule.
					dlg.DlgName = wndTextName.Text;
					dlg.DlgDescription = wndTextDescription.Text;
					dlg.DlgHtmlContent = templateContent;
					// Cancel in the designer leaves templateContent as it was.
					if (dlg.ShowDialog(this) == DialogResult.OK)
						templateContent = dlg.DlgHtmlContent;
				}
			}
			catch (Exception ex)
			{
				// Errors are shown through the environment context when one is registered; without
				// one, nothing is shown.
				var ectx = (IEnvContext)context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError(ex);
			}
		}

		private void AddCustomItem()
		{
			var now = DateTime.Now;
			// The new item is numbered from the current count, e.g. with two items it is "Item 3",
			// so after a removal a name can repeat. Its defaults are a weekly, all-day,
			// Monday-to-Friday item dated today.
			customItems.Add(new TimeScheduleCustomItem { Name = string.Format("Item {0}", customItems.Items.Count + 1), Type = TimeScheduleCustomType.Weekly,
				WeeklyPattern = WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday,
				TimeAllDayEnabled = true, DateRangeFrom = now.Date, DateRangeTo = now.Date, TimeRangeFrom = now, TimeRangeTo = now });
		}

		/// <summary>
		/// Makes a tab holding a two-column table: a 160-pixel label column and a column taking the
		/// remaining width. The table scrolls when its rows overflow.
		/// </summary>
		private static TableLayoutPanel Page(TabControl tabs, string title)
		{
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			tabs.TabPages.Add(new TabPage(title) { Controls = { table } });
			return table;
		}

		/// <summary>
		/// Each call adds two cells, a label and then the control, so with two columns every call
		/// fills one row. Check boxes, buttons and flow panels keep their own size; other controls
		/// fill their cell.
		/// </summary>
		private static T Row<T>(TableLayoutPanel table, string label, T control) where T : Control
		{
			table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			if (!(control is CheckBox) && !(control is Button) && !(control is FlowLayoutPanel))
				control.Dock = DockStyle.Fill;
			table.Controls.Add(control);
			return control;
		}

		private static ComboBox Combo(string name, params string[] items)
		{
			// DropDownList allows only the listed items, so the index names one of them or is -1.
			var combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
			combo.Items.AddRange(items);
			return combo;
		}

		private IContext context;
		private Rule rule;
		private string templateContent;
		private ListEditor<TimeScheduleCustomItem> customItems;
		private TextBox wndTextName, wndTextDescription, wndTextSenderAddress, wndTextReplyToAddress, wndTextDeliveryAddress, wndTextSubject;
		private CheckBox wndCheckActive, wndCheckProtection, wndCheckAllDay;
		private PanelRequirements wndConditions, wndExceptions;
		private ComboBox wndComboSender, wndComboRecipients, wndComboReplyTo, wndComboDelivery, wndComboPer, wndComboTime;
		private NumericUpDown wndNumMax, wndNumInterval;
		private DateTimePicker wndDateFrom, wndDateTo, wndTimeFrom, wndTimeTo;
		private Button wndButtonOK;
	}
}
