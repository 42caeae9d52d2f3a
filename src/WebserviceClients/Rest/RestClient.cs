using Facilities.classes;

namespace WebserviceClients.Rest
{
    public static class RestClient
    {
        /// <summary>
        /// GET of a resource of the server, in the session of Login.
        /// </summary>
        public static T Get<T>(string recurso)
        {
            return ClienteHttp.Envia<T>(recurso, Login.SessionId);
        }
    }
}
