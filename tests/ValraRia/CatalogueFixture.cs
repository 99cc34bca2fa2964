using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ValraRiaServer;
using Xunit;

namespace Tests.ValraRia
{
    /// <summary>
    /// The catalogue stand-in, started in this process on 127.0.0.1 with a free port.
    /// </summary>
    public class CatalogueFixture : IAsyncLifetime
    {
        private WebApplication _app;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            _app = await CatalogueServer.StartAsync();
            Url = _app.Urls.First();
        }

        public async Task DisposeAsync() => await _app.DisposeAsync();
    }
}
