/*
 * A console walk-through against the catalogue at args[0]. It lists categories, searches by name,
 * and pages through new suites two at a time. It then prints the total, fetches the latest
 * versions of two suites and downloads the first one's file. Next it hashes the file and asks
 * GetVersions which revision that hash is. Finally it shows the ApiException raised by a download
 * that fails.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using ValraRia.Client;
using ValraRia.Common;

// The caller's part: browse the catalogue at the URL given, check for updates and download a file.
var client = new ConnectorApiClient(args[0], null);
// Every call passes this same client version.
var clientVersion = new Version(2, 2);

var metadata = await client.GetMetadata(clientVersion);
foreach (var category in metadata.Categories)
    Console.WriteLine($"category {category.Name}: {category.Suites} suites");

var found = await client.GetSuites(clientVersion, query: "ads");
Console.WriteLine($"search 'ads': {string.Join(", ", found.Items.Select(s => s.Name))}");

// The loop has no condition: offsets go 0, 2, 4, and so on, and the only exit is a page whose
// HasMore is false.
for (var offset = 0; ; offset += 2)
{
    var page = await client.GetNewSuites(clientVersion, offset, 2);
    Console.WriteLine($"new suites from {page.Offset}: {string.Join(", ", page.Items.Select(s => s.Id))}");
    if (!page.HasMore) break;
}

Console.WriteLine($"total: {await client.GetTotalSuitesCount(clientVersion)}");

// ToList makes the answer indexable; an empty answer makes latest[0] throw.
var latest = (await client.GetLatestVersions(clientVersion, new[] { "facebook-ads", "github-issues" })).ToList();
foreach (var version in latest)
    Console.WriteLine($"latest {version.SuiteId}: revision {version.RevisionNumber}");

var file = await client.Download(latest[0].SuiteId, latest[0].RevisionHash);
// The downloaded bytes are hashed with SHA-256 and written as lowercase hex, the form sent as
// FileHash below.
var fileHash = Convert.ToHexStringLower(SHA256.HashData(file));
// Single throws unless exactly one version matches the hash.
var confirmed = await client.GetVersions(clientVersion, new[] { new SuiteFileHash { SuiteId = latest[0].SuiteId, FileHash = fileHash } });
Console.WriteLine($"downloaded {file.Length} bytes of {latest[0].SuiteId}, revision {confirmed.Single().RevisionNumber}");

try
{
    await client.Download("no-such-suite", fileHash);
}
catch (ApiException e)
{
    // The cast prints the status as a number rather than as its name.
    Console.WriteLine($"download of an unknown suite: {(int)e.StatusCode} {e.Content}");
}
