/*
 * Subclasses supply only the data path and the application name. Both ReportError overloads show
 * their box through the virtual MessageBoxShow, so overriding that one method changes how every
 * error and message reaches the user.
 */
using System;
using System.Windows.Forms;
using NLog;

namespace GarneTix.LibraryCommon
{
    /// <summary>
    /// Errors are logged, then shown in a message box captioned with the application name.
    /// </summary>
    public abstract class EnvContextAdapter : IEnvContext
    {
        private Logger log = LogManager.GetCurrentClassLogger();

        public abstract string ApplicationDataPath { get; }

        public abstract string ApplicationName { get; }

        /// <summary>
        /// Virtual so that a subclass can give a fixed time instead of the clock.
        /// </summary>
        public virtual DateTime DateTimeNow
        {
            get { return DateTime.Now; }
        }

        public void ReportError(Exception ex)
        {
            log.Error(ex);
            MessageBoxShow(null, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ReportError(string message, Exception ex)
        {
            log.Error(ex, message);
            // The box shows the caller's text, a blank line, then the exception's own message,
            // e.g. "Cannot save.\r\n\r\nAccess denied.".
            MessageBoxShow(null, string.Format("{0}\r\n\r\n{1}", message, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public virtual DialogResult MessageBoxShow(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, ApplicationName, buttons, icon);
        }
    }
}
