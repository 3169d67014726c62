/*
 * Edits one requirement list as a set of copies held by a ListEditor. Show loads the list's items
 * and match mode, the Add and Remove buttons change the copies, and the property grid edits the
 * selected copy. Apply writes a new item list and the match mode back. Kinds drives the kind
 * combo, the defaults of new items and the fallback labels of Describe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.Req;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Edits one requirement list of a rule (conditions or exceptions): all or any, and its items,
	/// each kind that the rule checker knows; the selected item's fields are in a property grid.
	/// </summary>
	public class PanelRequirements : BaseUserControl
	{
		/// <summary>
		/// Each entry builds a fresh requirement with sample values; the kind combo lists the keys
		/// in the order the dictionary enumerates them.
		/// </summary>
		public static readonly Dictionary<string, Func<IRequirement>> Kinds = new Dictionary<string, Func<IRequirement>>
		{
			{ "Sender", () => new SenderRequirement("*@example.com", ValueMatchType.WILDCARDS) },
			{ "Recipient", () => new RecipientRequirement { Address = "*@example.com" } },
			{ "Subject", () => new SubjectRequirement("*", ValueMatchType.WILDCARDS) },
			{ "All messages", () => new AllMessagesRequirement() },
			{ "Has attachment", () => new HasAttachmentRequirement() },
			{ "Has no attachment", () => new HasNotAttachmentRequirement() },
		};

		public PanelRequirements()
		{
			wndComboMatch = new ComboBox { Name = "wndComboMatch", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
			wndComboMatch.Items.AddRange(new object[] { "Match all of these", "Match any of these" });
			wndComboKind = new ComboBox { Name = "wndComboKind", DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
			wndComboKind.Items.AddRange(Kinds.Keys.ToArray());
			// Preselected so that Add always has a kind to look up.
			wndComboKind.SelectedIndex = 0;
			var wndButtonAdd = new Button { Name = "wndButtonAdd", Text = "&Add" };
			wndButtonAdd.Click += delegate { editor.Add(Kinds[(string)wndComboKind.SelectedItem]()); };
			var wndButtonRemove = new Button { Name = "wndButtonRemove", Text = "&Remove" };
			wndButtonRemove.Click += delegate { editor.RemoveSelected(); };
			var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			top.Controls.AddRange(new Control[] { wndComboMatch, wndComboKind, wndButtonAdd, wndButtonRemove });
			var wndListItems = new ListBox { Name = "wndListItems", Dock = DockStyle.Left, Width = 220, IntegralHeight = false };
			var wndGrid = new PropertyGrid { Name = "wndGrid", Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
			editor = new ListEditor<IRequirement>(wndListItems, wndGrid, Describe);
			// The Fill grid goes first so the top bar and left list claim their edges before it
			// fills the rest.
			Controls.AddRange(new Control[] { wndGrid, wndListItems, top });
		}

		/// <summary>
		/// Shows copies of the list's items; Apply writes them back.
		/// </summary>
		public void Show(Requirements requirements)
		{
			editor.Show(requirements.Items);
			// Any match type other than ALL shows as "Match any of these".
			wndComboMatch.SelectedIndex = requirements.MatchType == RequirementsMatchType.ALL ? 0 : 1;
		}

		public void Apply(Requirements requirements)
		{
			requirements.Items = editor.Items.ToList();
			// Index 0 stores ALL; any other index, including -1 when nothing is selected, stores
			// ANY.
			requirements.MatchType = wndComboMatch.SelectedIndex == 0 ? RequirementsMatchType.ALL : RequirementsMatchType.ANY;
		}

		public static string Describe(IRequirement item)
		{
			var sender = item as SenderRequirement;
			if (sender != null) return string.Format("Sender is {0}", sender.Address);
			var recipient = item as RecipientRequirement;
			if (recipient != null) return string.Format("Recipient ({0}) is {1}", RecipientSearchInTypeExt.ToString(recipient.SearchInType), recipient.Address);
			var subject = item as SubjectRequirement;
			if (subject != null) return string.Format("Subject is {0}", subject.Subject);
			// Other kinds are named by building each Kinds entry and comparing runtime types, e.g.
			// a HasAttachmentRequirement gives "Has attachment". A type found nowhere in Kinds
			// makes First throw InvalidOperationException.
			return Kinds.Keys.First(k => Kinds[k]().GetType() == item.GetType());
		}

		private ListEditor<IRequirement> editor;
		private ComboBox wndComboMatch;
		private ComboBox wndComboKind;
	}
}
