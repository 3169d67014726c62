/*
 * Holds the reply subject text, which starts as the literal RE: template shown below.
 */
namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class ContentDesc
    {
        public string Subject { get; set; }
        public ContentDesc()
        {
            this.Subject = "RE: ${original subject}";
        }
    }
}
