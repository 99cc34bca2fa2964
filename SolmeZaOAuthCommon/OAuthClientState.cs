/*
 * Client state identified by a Guid that is fixed at construction and can be serialized to JSON
 * with Newtonsoft.
 */
using Newtonsoft.Json;
using System;

namespace SolmeZaOAuthCommon
{
    public class OAuthClientState
    {
        public OAuthClientState(Guid requestId) {
            RequestId = requestId;
        }

        public Guid RequestId { get; }
        /// <summary>
        /// Left out of the JSON because it is recomputed from RequestId on every read.
        /// </summary>
        [JsonIgnore]
        public string FormattedRequestId { get { return OAuthHelpers.GetFormattedRequestIdFromGuid(RequestId); } }

        public string SerializeToJson() {

            return JsonConvert.SerializeObject(this);
        }

    }
}
