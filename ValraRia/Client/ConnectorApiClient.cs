/*
 * Calls the connector service through a Refit-generated IConnectorApi whose HttpClient routes
 * through the given proxy. Every Refit-backed method goes through Handle, which rethrows Refit's
 * ApiException as this namespace's ApiException. Download skips Refit. It builds its own
 * HttpClient with the same proxy on each call and forms the request URL from the stored base url
 * string. It wraps a failed response in the same exception type, so callers handle one kind of
 * error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ValraRia.Client.Refit;
using ValraRia.Common;
using Refit;

namespace ValraRia.Client
{
    public class ConnectorApiClient : IConnectorApiClient
    {
        private readonly IConnectorApi _api;
        private readonly string _url;
        private readonly WebProxy _storeWebProxy;

        public ConnectorApiClient(string url, WebProxy storeWebProxy)
        {
            _url = url;
            _storeWebProxy = storeWebProxy;
            var client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = storeWebProxy })
            {
                BaseAddress = new Uri(url)
            };
            // The custom formatter sends an IEnumerable query parameter such as ids as one
            // comma-joined value, so ids {"a","b"} goes out as ids=a,b.
            _api = RestService.For<IConnectorApi>(client, new RefitSettings {UrlParameterFormatter = new EnumerableUrlParameterFormatter() });
        }

        public Task<Metadata> GetMetadata(Version clientVersion, CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetMetadata(clientVersion, cancelToken));

        public Task<SearchResult<Suite>> GetSuites(Version clientVersion, 
            IEnumerable<string> ids = null, 
            string query = null, 
            string category = null,
            int? offset = null,
            int? limit = null,
            CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetSuites(clientVersion, ids, query, category, offset, limit, cancelToken));

        public Task<SearchResult<Suite>> GetNewSuites(Version clientVersion,
            int? offset = null,
            int? limit = null,
            CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetNewSuites(clientVersion, null, null, null, offset, limit, cancelToken));

        public Task<IEnumerable<SuiteVersion>> GetLatestVersions(Version clientVersion, IEnumerable<string> ids, CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetLatestVersions(clientVersion, ids, cancelToken));

        public Task<IEnumerable<SuiteVersion>> GetVersions(Version clientVersion, IEnumerable<SuiteFileHash> suiteFileHashes, CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetVersions(clientVersion, suiteFileHashes, cancelToken));
        
        public Task<int> GetTotalSuitesCount(Version clientVersion, CancellationToken cancelToken = default(CancellationToken)) =>
            Handle(() => _api.GetTotalSuitesCount(clientVersion, cancelToken));

        public async Task<byte[]> Download(string suiteId, string hash, CancellationToken cancelToken = default(CancellationToken))
        {
            using var client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = _storeWebProxy });

            // The absolute URL is made by appending /download to the constructor's url, so
            // BaseAddress plays no part here. suiteId and hash go into the query string exactly as
            // given.
            using var response = await client.GetAsync($"{_url}/download?suiteId={suiteId}&hash={hash}", cancelToken);
            try
            {
                // A non-success status raises HttpRequestException, and the catch below converts
                // it. The response is still undisposed there because its using scope covers the
                // catch.
                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException exception)
            {
                // The error body is read as text before the throw, so the ApiException carries the
                // server's message in Content.
                var content = await response.Content.ReadAsStringAsync();
                throw new ApiException(exception, response, content);
            }
            // ReadAsByteArrayAsync takes no token here. WithCancellation lets the awaiting caller
            // stop when the token fires, while the read itself runs on.
            return await response.Content.ReadAsByteArrayAsync().WithCancellation(cancelToken);
        }

        /// <summary>
        /// Handle converts only Refit's ApiException. Anything else, such as an
        /// OperationCanceledException, passes through unchanged, and so does an exception thrown
        /// synchronously by apiCall.
        /// </summary>
        private async Task<T> Handle<T>(Func<Task<T>> apiCall)
        {
            try
            {
                return await apiCall();
            }
            catch (global::Refit.ApiException apiException)
            {
                throw new Client.ApiException(apiException);
            }
        }
    }
}
