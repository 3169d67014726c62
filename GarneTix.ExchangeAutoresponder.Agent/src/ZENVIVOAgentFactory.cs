/*
 * Builds a new ZENVIVOAgent for each CreateAgent call, passing the SMTP server it submits replies
 * through.
 */
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Routing;

namespace GarneTix.ExchangeAutoresponder.Agent
{
    public class ZENVIVOAgentFactory : RoutingAgentFactory
    {
        public override RoutingAgent CreateAgent(SmtpServer server)
        {
            return new ZENVIVOAgent(server);
        }
    }
}
