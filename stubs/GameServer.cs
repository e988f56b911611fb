// Stand-in for the game server: a small HTTP server on a loopback port that the caller gives,
// answering every request with the server time as JSON {"time": seconds since 1970 UTC}.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
    HttpListener m_listener = new HttpListener();

    public string Url { get; private set; }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public GameServer(int port)
    {
        Url = "http://127.0.0.1:" + port + "/";
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await m_listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            long seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            byte[] body = Encoding.UTF8.GetBytes("{\"time\": " + seconds + "}");
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Stop()
    {
        m_listener.Close();
    }
}
