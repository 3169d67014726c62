/*
 * Shows Exchange's agent list in a grid and offers buttons that install, enable, disable or
 * uninstall this product's agent. Every button and the form's load go through Run. Run reports any
 * exception, then redraws the grid from TransportAgentHelper's cached list and sets which buttons
 * apply.
 */
using System;
using System.Windows.Forms;
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Lists Exchange's transport agents and installs, enables, disables or uninstalls this one.
	/// </summary>
	public class DlgTransportAgents : BaseForm
	{
		public DlgTransportAgents(IContext context)
			: base(context)
		{
			this.context = context;
			wndListAgents = new ListView { Name = "wndListAgents", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
			wndListAgents.Columns.Add("Name", 220);
			wndListAgents.Columns.Add("Enabled", 60);
			wndListAgents.Columns.Add("Assembly", 300);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
			// Assembly.Location gives the file path of the assembly holding ZENVIVOAgentFactory,
			// and the new config entry points at that file.
			buttons.Controls.Add(MakeButton("wndButtonInstall", "&Install", delegate { TransportAgentHelper.InstallAgent(typeof(GarneTix.ExchangeAutoresponder.Agent.ZENVIVOAgentFactory).Assembly.Location); }));
			buttons.Controls.Add(MakeButton("wndButtonEnable", "&Enable", delegate { TransportAgentHelper.SetAgentEnabled(true); }));
			buttons.Controls.Add(MakeButton("wndButtonDisable", "&Disable", delegate { TransportAgentHelper.SetAgentEnabled(false); }));
			buttons.Controls.Add(MakeButton("wndButtonUninstall", "&Uninstall", delegate { TransportAgentHelper.UninstallAgent(); }));
			var wndButtonClose = new Button { Name = "wndButtonClose", Text = "Close", DialogResult = DialogResult.OK };
			buttons.Controls.Add(wndButtonClose);
			Controls.AddRange(new Control[] { wndListAgents, buttons });
			// The Close button is also the CancelButton, so Escape closes the dialog.
			CancelButton = wndButtonClose;
			ClientSize = new System.Drawing.Size(600, 300);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			Text = "Transport agents";
			Load += delegate { Run(TransportAgentHelper.UpdateTransportAgentsList); };
		}

		private Button MakeButton(string name, string text, Action action)
		{
			var button = new Button { Name = name, Text = text };
			button.Click += delegate { Run(action); };
			return button;
		}

		/// <summary>
		/// Runs an action on the agent list, reports its error, and shows the list as it now is.
		/// </summary>
		private void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				var ectx = (IEnvContext)context.Get(typeof(IEnvContext));
				if (ectx != null)
					ectx.ReportError("Cannot change the transport agents.", ex);
			}
			// The grid is redrawn even after a failure; if the config cannot be read, the helper's
			// list is empty and the grid shows nothing.
			wndListAgents.Items.Clear();
			foreach (var agent in TransportAgentHelper.Agents)
				wndListAgents.Items.Add(new ListViewItem(new[] { agent.Name, agent.Enabled ? "yes" : "no", agent.AssemblyPath }));
			bool installed = TransportAgentHelper.IsAgentInstalled();
			// Controls.Find searches inside the button bar too, and each named button exists from
			// the constructor, so [0] is present. Enable needs the agent installed and off;
			// Disable needs it on, which implies installed.
			Controls.Find("wndButtonUninstall", true)[0].Enabled = installed;
			Controls.Find("wndButtonEnable", true)[0].Enabled = installed && !TransportAgentHelper.IsAgentEnabled();
			Controls.Find("wndButtonDisable", true)[0].Enabled = TransportAgentHelper.IsAgentEnabled();
		}

		private IContext context;
		private ListView wndListAgents;
	}
}
