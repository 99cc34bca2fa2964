/*
 * Sets out what a connector client offers: suite search and paging, the newest suites, a total
 * count, version lookup by suite id or file hash, and raw suite download. Every method except
 * Download sends the caller's Version to the server, and every method takes an optional
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValraRia.Common;
using System.Collections.Generic;

namespace ValraRia.Client
{
    public interface IConnectorApiClient
    {
        Task<Metadata> GetMetadata(Version clientVersion, CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// ids, query and category are optional filters, and offset and limit page the result.
        /// Refit leaves a null argument out of the query string.
        /// </summary>
        Task<SearchResult<Suite>> GetSuites(Version clientVersion,
            IEnumerable<string> ids = null,
            string query = null,
            string category = null,
            int? offset = null,
            int? limit = null,
            CancellationToken cancelToken = default(CancellationToken));
        
        Task<SearchResult<Suite>> GetNewSuites(Version clientVersion,
            int? offset = null,
            int? limit = null,
            CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// Returns only the number of suites, without fetching any suite data.
        /// </summary>
        Task<int> GetTotalSuitesCount(Version clientVersion,
            CancellationToken cancelToken = default(CancellationToken));
        
        Task<IEnumerable<SuiteVersion>> GetLatestVersions(Version clientVersion, 
            IEnumerable<string> ids, 
            CancellationToken cancelToken = default(CancellationToken));

        Task<IEnumerable<SuiteVersion>> GetVersions(Version clientVersion, 
            IEnumerable<SuiteFileHash> suiteFileHashes, 
            CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// Returns the file bytes for the given suite id and hash. On a non-success status it
        /// throws ApiException with the response body in Content.
        /// </summary>
        Task<byte[]> Download(string suiteId, string hash, CancellationToken cancelToken = default(CancellationToken));
    }
}
