/*
 * Runs the connector client against the in-process catalogue server: metadata, searches and
 * paging, version checks by file hash, downloads, and error statuses turned into the client's
 * ApiException. Every call passes the same client version. The expected counts, ids and orders
 * come from the catalogue's fixed data.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using ValraRia.Client;
using ValraRia.Common;
using Xunit;

namespace Tests.ValraRia
{
    public class ConnectorApiClientTests : IClassFixture<CatalogueFixture>
    {
        /// <summary>
        /// Sent with every call; since it never changes, results depend only on each query.
        /// </summary>
        private static readonly Version ClientVersion = new Version(2, 2);
        private readonly CatalogueFixture _catalogue;
        private readonly IConnectorApiClient _client;

        public ConnectorApiClientTests(CatalogueFixture catalogue)
        {
            _catalogue = catalogue;
            // Built once per test from the fixture's base URL, with null as the second argument.
            _client = new ConnectorApiClient(catalogue.Url, null);
        }

        [Fact]
        public async Task Browse_ListsCategoriesSearchesNewestAndTotal()
        {
            var metadata = await _client.GetMetadata(ClientVersion);
            // The query is upper case yet finds one suite whose id is lower case, so the search is
            // expected to ignore case.
            var found = await _client.GetSuites(ClientVersion, query: "ADS");
            var newest = await _client.GetNewSuites(ClientVersion, 0, 2);

            // Category names with their suite counts in the catalogue's order; 3 plus 2 matches
            // the total of five checked below.
            Assert.Equal(new[] { "Marketing:3", "Development:2" }, metadata.Categories.Select(c => $"{c.Name}:{c.Suites}"));
            var suite = Assert.Single(found.Items);
            Assert.Equal("facebook-ads", suite.Id);
            Assert.Equal("Ben Okafor", suite.Author.Name);
            Assert.Equal(new[] { 1, 2, 3 }, suite.Revisions.Select(r => r.Number));
            Assert.Equal(new[] { "github-issues", "search-console" }, newest.Items.Select(s => s.Id));
            Assert.Equal(5, await _client.GetTotalSuitesCount(ClientVersion));
        }

        [Fact]
        public async Task CheckForUpdates_FindsTheLatestAndTheVersionsOfLocalFiles()
        {
            var latest = Assert.Single(await _client.GetLatestVersions(ClientVersion, new[] { "facebook-ads" }));
            var suite = Assert.Single((await _client.GetSuites(ClientVersion, new[] { "facebook-ads" })).Items);
            var second = suite.Revisions.Single(r => r.Number == 2);

            // One hash that exists, one that matches nothing, and one for a suite the catalogue
            // lacks; only the first should come back, with its revision number.
            var versions = await _client.GetVersions(ClientVersion, new[]
            {
                new SuiteFileHash { SuiteId = "facebook-ads", FileHash = second.Hash },
                new SuiteFileHash { SuiteId = "facebook-ads", FileHash = "0000" },
                new SuiteFileHash { SuiteId = "no-such-suite", FileHash = second.Hash }
            });

            Assert.Equal(3, latest.RevisionNumber);
            // The latest version is the revision with the highest number, 3, and carries that
            // revision's hash.
            Assert.Equal(suite.Revisions.Single(r => r.Number == 3).Hash, latest.RevisionHash);
            var version = Assert.Single(versions);
            Assert.Equal(("facebook-ads", 2, second.Hash), (version.SuiteId, version.RevisionNumber, version.RevisionHash));
        }

        [Fact]
        public async Task Download_ReturnsTheFileWhoseHashWasAskedFor()
        {
            var latest = Assert.Single(await _client.GetLatestVersions(ClientVersion, new[] { "stack-exchange" }));

            var file = await _client.Download(latest.SuiteId, latest.RevisionHash);

            // Revisions are identified by the lowercase hex SHA-256 of their file, so hashing the
            // download must give back the hash asked for.
            Assert.Equal(latest.RevisionHash, Convert.ToHexStringLower(SHA256.HashData(file)));
        }

        [Fact]
        public async Task GetSuites_SendsTheIdsAsOneValueThatReachesTheServerAsTwoIds()
        {
            // Both ids travel in one request value and come back as two suites, in the order they
            // were asked for.
            var result = await _client.GetSuites(ClientVersion, new[] { "search-console", "github-issues" });

            Assert.Equal(new[] { "search-console", "github-issues" }, result.Items.Select(s => s.Id));
        }

        [Fact]
        public async Task Paging_SetsOffsetAndHasMore()
        {
            // Marketing holds three suites, so offset 1 with limit 1 leaves one more (HasMore
            // true), and offset 2 takes the last (false).
            var first = await _client.GetSuites(ClientVersion, category: "Marketing", offset: 1, limit: 1);
            var last = await _client.GetSuites(ClientVersion, category: "Marketing", offset: 2, limit: 1);
            // Offset 4 among five suites leaves a single item, so HasMore is false although the
            // limit is 2.
            var lastNew = await _client.GetNewSuites(ClientVersion, 4, 2);

            Assert.Equal((1, true, 1), (first.Offset, first.HasMore, first.Items.Count()));
            Assert.Equal((2, false, 1), (last.Offset, last.HasMore, last.Items.Count()));
            Assert.Equal((4, false), (lastNew.Offset, lastNew.HasMore));
            Assert.Equal("stack-exchange", Assert.Single(lastNew.Items).Id);
        }

        [Fact]
        public async Task AnErrorStatus_ThrowsTheClientsApiException()
        {
            // A base path the server does not serve, so every call through this client gets 404.
            var unserved = new ConnectorApiClient(_catalogue.Url + "/unserved", null);

            // Both the generated calls and Download must surface as the client's own ApiException;
            // for the generated call, Refit's exception stays as the inner exception.
            var refitError = await Assert.ThrowsAsync<ApiException>(() => unserved.GetMetadata(ClientVersion));
            var downloadError = await Assert.ThrowsAsync<ApiException>(() => _client.Download("facebook-ads", "0000"));

            Assert.Equal(HttpStatusCode.NotFound, refitError.StatusCode);
            Assert.IsType<Refit.ApiException>(refitError.InnerException);
            Assert.EndsWith("/unserved/metadata", refitError.Uri.AbsolutePath);
            Assert.Equal(HttpStatusCode.NotFound, downloadError.StatusCode);
            // The download error carries the server's response body as its content.
            Assert.True(downloadError.HasContent);
            Assert.Equal("No file for suite 'facebook-ads' and hash '0000'.", downloadError.Content);
        }
    }
}
