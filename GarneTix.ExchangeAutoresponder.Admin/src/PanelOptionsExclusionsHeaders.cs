namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// The exclusions page for headers: a Name:Value list edited as the address list is.
	/// </summary>
	public class PanelOptionsExclusionsHeaders : PanelOptionsExclusions, IOptionsPage
	{
		public PanelOptionsExclusionsHeaders()
		{
			Controls["wndLabel"].Text = "Do not send auto reply to messages with these headers, as Name:Value (separate with new line or semicolon)";
		}

		public new string DisplayName
		{
			get { return "Exclusions (headers)"; }
		}
	}
}
