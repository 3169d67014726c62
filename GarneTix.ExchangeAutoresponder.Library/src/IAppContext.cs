/*
 * Gives callers a settings reader, the current time, a VariablesInTimeCounter and a server token
 * string.
 */
using System;
using GarneTix.ExchangeAutoresponder.Library.SettingsReader;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public interface IAppContext
    {
        SettingsReader.SettingsReader GetSettingsReader();
        DateTime DateTimeNow { get; }
        VariablesInTimeCounter GetVariablesInTimeCounter();
        string ServerToken { get; }
    }
}
