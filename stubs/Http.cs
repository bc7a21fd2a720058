// Stand-in for the runtime's HTTP client (namespace GeneXus.Http.Client), which no registry
// serves: only what the procedures in src/ call. It sends through System.Net.Http.
using System;
using System.Net.Http;
using GeneXus.Application;

namespace GeneXus.Http.Client
{
   public class GxHttpClient
   {
      private static readonly HttpClient client = new HttpClient();

      public GxHttpClient( IGxContext context )
      {
      }

      /// <summary>
      /// Host name, with a port where it has one.
      /// </summary>
      public string Host { get; set; } = "";
      public string BaseURL { get; set; } = "";

      /// <summary>
      /// Sends the request to http://Host/BaseURL/name. The caller reads no result, so a request
      /// that fails is let go.
      /// </summary>
      public void Execute( string method, string name )
      {
         string baseUrl = BaseURL.Trim('/');
         string url = "http://" + Host.Trim('/') + "/" + (baseUrl == "" ? "" : baseUrl + "/") + name.TrimStart('/');
         try
         {
            client.Send(new HttpRequestMessage(new HttpMethod(method), url)).Dispose();
         }
         catch ( Exception )
         {
         }
      }
   }
}
