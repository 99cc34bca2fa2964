using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using OAuthHub;
using Xunit;

namespace Tests.OAuthClient
{
    /// <summary>
    /// The sign-in hub stand-in, started in this process on 127.0.0.1 with a free port.
    /// </summary>
    public class HubFixture : IAsyncLifetime
    {
        public WebApplication App { get; private set; }

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            App = await HubServer.StartAsync();
            Url = App.Urls.First();
        }

        public async Task DisposeAsync() => await App.DisposeAsync();
    }
}
