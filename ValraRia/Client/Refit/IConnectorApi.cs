/*
 * Declares the service routes that Refit turns into an implementation at runtime. Parameters
 * without an attribute become query-string values named after the parameter, so every call sends
 * clientVersion in the query. Collection parameters go through EnumerableUrlParameterFormatter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Refit;
using ValraRia.Common;

namespace ValraRia.Client.Refit
{
    internal interface IConnectorApi
	{
		[Get("/metadata")]
		Task<Metadata> GetMetadata(Version clientVersion, CancellationToken cancelToken = default(CancellationToken));

		[Get("/suites")]
		Task<SearchResult<Suite>> GetSuites(Version clientVersion,
			IEnumerable<string> ids = null,
			string query = null,
			string category = null,
			int? offset = null,
			int? limit = null,
            CancellationToken cancelToken = default(CancellationToken));

		/// <summary>
		/// This route declares the same filters as /suites, but the client wrapper always passes
		/// null for ids, query and category.
		/// </summary>
		[Get("/suites/new")]
		Task<SearchResult<Suite>> GetNewSuites(Version clientVersion,
			IEnumerable<string> ids = null,
			string query = null,
			string category = null,
			int? offset = null,
			int? limit = null,
			CancellationToken cancelToken = default(CancellationToken));
		
		[Get("/suites/totalcount")]
		Task<int> GetTotalSuitesCount(Version clientVersion, 
			CancellationToken cancelToken = default(CancellationToken));
		
		/// <summary>
		/// ids goes out as a single comma-joined query value.
		/// </summary>
		[Get("/versions/latest")]
		Task<IEnumerable<SuiteVersion>> GetLatestVersions(Version clientVersion, IEnumerable<string> ids, CancellationToken cancelToken = default(CancellationToken));

        /// <summary>
        /// This is the only POST. The hashes travel as a JSON body, while clientVersion stays in
        /// the query string.
        /// </summary>
        [Post("/versions")]
        Task<IEnumerable<SuiteVersion>> GetVersions(Version clientVersion, [Body(BodySerializationMethod.Json)] IEnumerable<SuiteFileHash> suiteFileHashes, CancellationToken cancelToken = default(CancellationToken));
    }	
}
