/*
 * Checks that OAuthClientState serializes to a JSON object whose only property is RequestId,
 * holding its Guid, and that FormattedRequestId is the Guid in the hyphenated "D" format.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using SolmeZaOAuthCommon;
using Xunit;

namespace Tests.OAuthCommon
{
    public class OAuthClientStateTests
    {
        [Fact]
        public void SerializeToJson_WritesTheRequestIdAlone()
        {
            var requestId = Guid.NewGuid();
            var state = new OAuthClientState(requestId);

            var json = JObject.Parse(state.SerializeToJson());

            Assert.Equal(new[] { "RequestId" }, json.Properties().Select(p => p.Name));
            Assert.Equal(requestId, (Guid)json["RequestId"]);
            Assert.Equal(requestId.ToString("D"), state.FormattedRequestId);
        }
    }
}
