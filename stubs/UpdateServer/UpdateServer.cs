// A stand-in for the plug-in's update server, which can't be had here: it answers a GET for
// /files/cbmversion.txt with the version number that it is started with. Point http_proxy at it and
// the plug-in's web client sends it the whole URL.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class UpdateServer
{
    /// <summary>
    /// UpdateServer.exe VERSION [PORT] serves on 127.0.0.1 until it is stopped.
    /// </summary>
    public static void Main(string[] args)
    {
        TcpListener listener = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
        Console.WriteLine("Serving version " + args[0] + " on http://" + listener.LocalEndpoint + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Starts serving in the background; port 0 takes a free port. Stop the listener to end it.
    /// </summary>
    public static TcpListener Start(string version, int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() => Serve(listener, version));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private static void Serve(TcpListener listener, string version)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (client)
            {
                try
                {
                    Answer(client.GetStream(), version);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }
    }

    private static void Answer(NetworkStream stream, string version)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = reader.ReadLine().Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        Uri uri = new Uri(new Uri("http://localhost/"), request[1]);
        bool found = request[0] == "GET" && uri.AbsolutePath == "/files/cbmversion.txt";
        byte[] body = Encoding.ASCII.GetBytes(found ? version : "Not found");
        byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") +
                                              "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length +
                                              "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }
}
