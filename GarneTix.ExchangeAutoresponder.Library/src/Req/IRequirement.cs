namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    /// <summary>
    /// One condition or exception of a rule; SettingsChecker tells the kinds apart by type.
    /// </summary>
    public interface IRequirement
    {
    }
}
