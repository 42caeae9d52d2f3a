using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace WebserviceClients
{
    /// <summary>
    /// The HTTP part shared by the REST client and the services: the server's address comes from
    /// the app setting EnderecoDoServidor, the session goes in the SessionId header and the answer
    /// is UTF-8 JSON. An error status throws the WebException of the HTTP client. With no
    /// arguments it is a GET (the REST client); with arguments, a POST of them as JSON (the services).
    /// </summary>
    internal static class ClienteHttp
    {
        public static T Envia<T>(string recurso, string sessionId, object argumentos = null)
        {
            using (WebClient cliente = new WebClient() { Encoding = Encoding.UTF8 })
            {
                string endereco = ConfigurationManager.AppSettings["EnderecoDoServidor"] + recurso;
                cliente.Headers.Add("SessionId", sessionId);

                string resposta;
                if (argumentos == null)
                    resposta = cliente.DownloadString(endereco);
                else
                {
                    cliente.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    resposta = cliente.UploadString(endereco, JsonConvert.SerializeObject(argumentos));
                }

                return JsonConvert.DeserializeObject<T>(resposta);
            }
        }
    }
}
