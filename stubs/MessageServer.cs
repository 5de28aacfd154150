// Stand-in for the game's message server: a small HTTP server on 127.0.0.1 that answers
// GET /jmessageandroid (any query) with the content of a JSON file (read at each request).
// Run: dotnet run --project stubs -- <port> <file.json>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class MessageServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string jsonFile;

    private MessageServer(int port, string jsonFile)
    {
        this.jsonFile = jsonFile;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public static MessageServer Start(int port, string jsonFile)
    {
        MessageServer server = new MessageServer(port, jsonFile);
        server.listener.Start();
        Task.Run(server.Serve);
        return server;
    }

    public void Stop()
    {
        listener.Close();
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return; // stopped
            }
            HttpListenerResponse response = context.Response;
            byte[] body;
            if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/jmessageandroid")
            {
                body = File.ReadAllBytes(jsonFile);
                response.ContentType = "application/json; charset=utf-8";
            }
            else
            {
                response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes("Not found");
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }

    /// <summary>Arguments: port, JSON file. Runs until killed.</summary>
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Message server on http://127.0.0.1:" + args[0] + "/ serving " + args[1]);
        Thread.Sleep(Timeout.Infinite);
    }
}
