/*
 * Contract for filling a Settings object from a parsed XML document.
 */
using System.Xml;

namespace GarneTix.ExchangeAutoresponder.Library.SettingsReader
{
    public interface ISettingsReader
    {
        void Proceed(XmlDocument doc, Settings settings);
    }
}
