using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ResearchMaster.SemanticScholar
{
    /// <summary>
    /// GET and POST of JSON, read and written with Json.NET. A reply that is not a success throws
    /// HttpRequestException.
    /// </summary>
    public static class GenericRestClient
    {
        private static readonly HttpClient client = new HttpClient();

        public static async Task<T> ExecuteGetRequestAsync<T>(string url)
        {
            using HttpResponseMessage response = await client.GetAsync(url);
            return await ReadAsync<T>(response);
        }

        public static async Task<TResult> ExecutePostRequestAsync<TRequest, TResult>(string url, TRequest body)
        {
            using var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using HttpResponseMessage response = await client.PostAsync(url, content);
            return await ReadAsync<TResult>(response);
        }

        private static async Task<T> ReadAsync<T>(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
