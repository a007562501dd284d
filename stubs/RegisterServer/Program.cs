// Stand-in for the product's registration server, which can't be had here. It takes what
// Register.buttonYes_Click posts to /api/install/Register and appends each body as one line to
// registrations.txt in the working folder; any other request gets 404.
using System;
using System.IO;
using System.Net;

namespace RegisterServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string sPrefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(sPrefix);
            listener.Start();
            Console.WriteLine("Listening on " + sPrefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.StatusCode = 404;
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/api/install/Register")
                {
                    string sBody;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                    {
                        sBody = reader.ReadToEnd();
                    }
                    File.AppendAllText("registrations.txt", sBody + Environment.NewLine);
                    Console.WriteLine(sBody);
                    context.Response.StatusCode = 200;
                }
                context.Response.Close();
            }
        }
    }
}
