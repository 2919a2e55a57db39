// Small replacement of the game's backend server, which can't be had here: an HttpListener on a
// loopback port. GET /storeEmail?email=... stores the address; every answer is HTTP 200 and carries
// the game's status in the STATUS-CODE header (200 stored, 400 empty address, 404 unknown path).
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

public class BackendServer
{
    private readonly HttpListener listener = new HttpListener();

    /// <summary>
    /// The addresses stored, in order.
    /// </summary>
    public readonly List<string> Emails = new List<string>();

    public BackendServer(int port)
    {
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            int status = 404;
            if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/storeEmail")
            {
                string email = context.Request.QueryString["email"];
                status = string.IsNullOrEmpty(email) ? 400 : 200;
                if (status == 200)
                {
                    lock (Emails)
                    {
                        Emails.Add(email);
                    }
                    Console.WriteLine("stored " + email);
                }
            }
            context.Response.Headers["STATUS-CODE"] = status.ToString();
            context.Response.Close();
        }
    }

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        new BackendServer(port);
        Console.WriteLine(string.Format("Backend listening on http://127.0.0.1:{0}/ (Ctrl+C ends it)", port));
        Thread.Sleep(Timeout.Infinite);
    }
}
