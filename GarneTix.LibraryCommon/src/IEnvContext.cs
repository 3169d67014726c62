using System;
using System.Windows.Forms;

namespace GarneTix.LibraryCommon
{
    /// <summary>
    /// The application's environment: its data folder and name, the current time, and how errors
    /// and messages reach the user.
    /// </summary>
    public interface IEnvContext
    {
        string ApplicationDataPath { get; }
        string ApplicationName { get; }
        DateTime DateTimeNow { get; }
        void ReportError(Exception ex);
        void ReportError(string message, Exception ex);
        DialogResult MessageBoxShow(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
