/*
 * Runs a small HTTP server on a free loopback port and drives GenericRestClient against it,
 * checking three things. A GET reply is deserialized, a POST body makes the round trip, and a 404
 * throws HttpRequestException. The server task is started before any client call, because each
 * call blocks until Serve answers it. Awaiting the task afterwards makes any exception thrown on
 * the server side fail the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ResearchMaster.SemanticScholar;
using Xunit;

namespace ResearchMaster.Tests
{
    public class RestClientTests
    {
        /// <summary>
        /// Answers GET /paper with a paper, POST /batch with a paper for each id sent, and any
        /// other path with 404.
        /// </summary>
        private static async Task Serve(HttpListener listener, int requests)
        {
            for (int i = 0; i < requests; i++)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                // The body is read for every request; for a GET it is simply empty.
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                string reply = path == "/paper" ? @"{ ""paperId"": ""p1"", ""title"": ""X"" }"
                    : path == "/batch" && context.Request.HttpMethod == "POST" && context.Request.ContentType.StartsWith("application/json")
                        ? "[" + string.Join(",", Newtonsoft.Json.JsonConvert.DeserializeObject<PapersRequest>(body).Ids.ConvertAll(id => @"{ ""paperId"": """ + id + @""" }")) + "]"
                        : null;
                context.Response.StatusCode = reply == null ? 404 : 200;
                // The 404 still carries a text body, so the client fails on the status code and
                // never reaches JSON parsing.
                byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "missing");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response is what sends it; without it the client call would never
                // complete.
                context.Response.Close();
            }
        }

        [Fact]
        public async Task JsonIsFetchedAndPostedAndAFailedReplyThrows()
        {
            // Port 0 makes the OS pick a free port; the TcpListener is stopped again at once so
            // HttpListener can bind the same number.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            // The count of 3 must match the client calls below, or awaiting the server hangs
            // waiting for a request that never comes.
            Task server = Serve(listener, 3);

            Publication paper = await GenericRestClient.ExecuteGetRequestAsync<Publication>(address + "paper?fields=title");
            List<Publication> papers = await GenericRestClient.ExecutePostRequestAsync<PapersRequest, List<Publication>>(address + "batch", new PapersRequest(new List<string> { "a", "b" }));
            // "/nothing" falls through to the 404 branch in Serve.
            await Assert.ThrowsAsync<HttpRequestException>(() => GenericRestClient.ExecuteGetRequestAsync<Publication>(address + "nothing"));
            await server;

            Assert.Equal(("p1", "X"), (paper.PaperId, paper.Title));
            Assert.Equal(new[] { "a", "b" }, papers.ConvertAll(p => p.PaperId));
        }
    }
}
