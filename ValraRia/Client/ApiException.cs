/*
 * Turns a failed HTTP call into a single exception type that carries the status, reason, headers,
 * method, URI and response body. One constructor copies these values from Refit's own
 * ApiException. The other builds them from a raw HttpResponseMessage and a body string the caller
 * has already read.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace ValraRia.Client
{
    public class ApiException : System.Exception
    {
        public HttpStatusCode StatusCode { get; }
        public string ReasonPhrase { get; }
        public HttpResponseHeaders Headers { get; }
        public HttpMethod HttpMethod { get; }
        public System.Uri Uri { get; }
        public HttpContentHeaders ContentHeaders { get; }
        public string Content { get; }
        public bool HasContent { get; }

        public ApiException(global::Refit.ApiException ex) : base(ex.Message, ex)
        {
            StatusCode = ex.StatusCode;
            ReasonPhrase = ex.ReasonPhrase;
            Headers = ex.Headers;
            HttpMethod = ex.HttpMethod;
            Uri = ex.Uri;
            ContentHeaders = ex.ContentHeaders;
            Content = ex.Content;
            HasContent = ex.HasContent;
        }

        public ApiException(HttpRequestException ex, HttpResponseMessage response, string content) : base(ex.Message, ex)
        {
            StatusCode = response.StatusCode;
            ReasonPhrase = response.ReasonPhrase;
            Headers = response.Headers;
            // RequestMessage is read without a null check. The Download path can rely on it
            // because HttpClient.GetAsync attaches the sent request to the response.
            HttpMethod = response.RequestMessage.Method;
            Uri = response.RequestMessage.RequestUri;
            ContentHeaders = response.Content.Headers;
            Content = content;
            // A null body and an empty body both give HasContent false.
            HasContent = !string.IsNullOrEmpty(content);
        }
    }
}
