/*
 * Names a reply template; each new instance gets a fresh ShortGuid as its Id and empty content.
 */
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class TemplateDesc
    {
        public string Id { get; set; }
        public string Content { get; set; }
        public TemplateDesc()
        {
            this.Id = ShortGuid.NewGuid().ToString();
            this.Content = string.Empty;
        }
    }
}
