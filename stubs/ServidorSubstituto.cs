// Stand-in for the ERP's application server, which cannot be had here; not the real server.
// It answers every GET or POST with the file <dados>/<path>.json, 404 when there is none, and
// 401 when the SessionId header is not the given session. The arguments in a POST body are
// received and not interpreted, so a service answers the same whatever it is asked.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public class ServidorSubstituto
    {
        private readonly string pasta;
        private readonly string sessao;
        private readonly HttpListener ouvinte = new HttpListener();

        public ServidorSubstituto(string pasta, int porta, string sessao)
        {
            this.pasta = pasta;
            this.sessao = sessao;
            ouvinte.Prefixes.Add("http://127.0.0.1:" + porta + "/");
        }

        public static void Main(string[] args)
        {
            string pasta = "dados", sessao = "";
            int porta = 18090;
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--dados": pasta = args[i + 1]; break;
                    case "--porta": porta = int.Parse(args[i + 1]); break;
                    case "--sessao": sessao = args[i + 1]; break;
                }

            new ServidorSubstituto(pasta, porta, sessao).Inicia();
            Console.WriteLine("Servidor substituto em 127.0.0.1:" + porta + ", dados em " + pasta);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Inicia()
        {
            ouvinte.Start();
            new Thread(Atende) { IsBackground = true }.Start();
        }

        public void Para()
        {
            ouvinte.Stop();
            ouvinte.Close();
        }

        private void Atende()
        {
            while (ouvinte.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = ouvinte.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (HttpListenerResponse resposta = contexto.Response)
                {
                    new StreamReader(contexto.Request.InputStream).ReadToEnd();
                    string arquivo = Path.Combine(pasta, Uri.UnescapeDataString(contexto.Request.Url.AbsolutePath.TrimStart('/')) + ".json");

                    if (contexto.Request.Headers["SessionId"] != sessao)
                        resposta.StatusCode = 401;
                    else if (!File.Exists(arquivo))
                        resposta.StatusCode = 404;
                    else
                    {
                        byte[] conteudo = File.ReadAllBytes(arquivo);
                        resposta.ContentType = "application/json; charset=utf-8";
                        resposta.OutputStream.Write(conteudo, 0, conteudo.Length);
                    }
                }
            }
        }
    }
}
