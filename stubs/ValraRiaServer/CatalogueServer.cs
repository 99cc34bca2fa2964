// Stand-in for the vendor's connector catalogue service, which can't be had here: it serves the
// routes that ValraRia's ConnectorApiClient calls, working on the suites of catalogue.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using ValraRia.Common;

namespace ValraRiaServer
{
    public static class CatalogueServer
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Starts the catalogue in this process on the given address; port 0 takes a free port,
        /// which app.Urls then names.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url });
            await app.StartAsync();
            return app;
        }

        public static WebApplication Build(string[] args)
        {
            var suites = Load(Path.Combine(AppContext.BaseDirectory, "catalogue.json"));
            var app = WebApplication.CreateBuilder(args).Build();

            app.MapGet("/metadata", () => new Metadata
            {
                Categories = suites.GroupBy(s => s.Category)
                    .Select(g => new Category { Name = g.Key, Suites = g.Count() })
                    .ToList()
            });

            app.MapGet("/suites", (string ids, string query, string category, int? offset, int? limit) =>
            {
                IEnumerable<StoredSuite> found = suites;
                if (ids != null)
                {
                    var wanted = ids.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    found = found.Where(s => wanted.Contains(s.Id));
                }
                if (query != null)
                    found = found.Where(s => s.Name.Contains(query, StringComparison.OrdinalIgnoreCase));
                if (category != null)
                    found = found.Where(s => s.Category == category);
                return Page(found, offset, limit);
            });

            app.MapGet("/suites/new", (int? offset, int? limit) =>
                Page(suites.OrderByDescending(s => s.Revisions.Min(r => r.TimeStamp)), offset, limit));

            app.MapGet("/suites/totalcount", () => suites.Count);

            app.MapGet("/versions/latest", (string ids) =>
            {
                var wanted = (ids ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
                return suites.Where(s => wanted.Contains(s.Id))
                    .Select(s => Version(s, s.Revisions.MaxBy(r => r.Number)))
                    .ToList();
            });

            app.MapPost("/versions", (List<SuiteFileHash> suiteFileHashes) =>
                suiteFileHashes
                    .SelectMany(h => suites.Where(s => s.Id == h.SuiteId)
                        .SelectMany(s => s.Revisions.Where(r => r.Hash == h.FileHash).Select(r => Version(s, r))))
                    .ToList());

            app.MapGet("/download", (string suiteId, string hash) =>
            {
                var revision = suites.FirstOrDefault(s => s.Id == suiteId)?.Revisions.FirstOrDefault(r => r.Hash == hash);
                return revision == null
                    ? Results.Text($"No file for suite '{suiteId}' and hash '{hash}'.", statusCode: 404)
                    : Results.Bytes(Encoding.UTF8.GetBytes(revision.Content), "application/octet-stream");
            });

            return app;
        }

        private static SearchResult<Suite> Page(IEnumerable<Suite> found, int? offset, int? limit)
        {
            var all = found.ToList();
            var start = offset ?? 0;
            var items = all.Skip(start).Take(limit ?? all.Count).ToList();
            return new SearchResult<Suite> { Offset = start, HasMore = start + items.Count < all.Count, Items = items };
        }

        private static SuiteVersion Version(Suite suite, Revision revision) =>
            new SuiteVersion { SuiteId = suite.Id, RevisionHash = revision.Hash, RevisionNumber = revision.Number };

        private static List<StoredSuite> Load(string path)
        {
            var options = new JsonSerializerOptions(JsonSerializerDefaults.Web) { ReadCommentHandling = JsonCommentHandling.Skip };
            var suites = JsonSerializer.Deserialize<List<StoredSuite>>(File.ReadAllText(path), options);
            foreach (var revision in suites.SelectMany(s => s.Revisions))
                revision.Hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(revision.Content)));
            return suites;
        }

        /// <summary>
        /// A suite as the data file holds it: its revisions carry their file's content, which the
        /// answers, written as Suite and Revision, leave out.
        /// </summary>
        private class StoredSuite : Suite
        {
            private List<StoredRevision> _revisions;

            public new List<StoredRevision> Revisions
            {
                get => _revisions;
                set => base.Revisions = _revisions = value;
            }
        }

        private class StoredRevision : Revision
        {
            public string Content { get; set; }
        }
    }
}
