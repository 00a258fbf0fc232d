/*
 * Each test points the process-wide default web proxy at a local listener that answers with a
 * chosen version number, sets the stored last-check time, then checks what
 * UpdateManager.IsAvailable returns. Dispose puts back the proxy saved at construction and stops
 * any listener, and the assembly-wide ban on parallel tests keeps tests from sharing the global
 * proxy at once. The last test checks PostTools.DoPost against an HttpListener instead.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CustomBrushesMini;
using CustomBrushesMini.Properties;
using Xunit;

/// <summary>
/// The update check against the stand-in update server on this machine, reached as a proxy.
/// </summary>
public class UpdateTests : IDisposable
{
    private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
    private TcpListener server;

    private void Serve(string version, DateTime lastCheck)
    {
        server = UpdateServer.Start(version, 0);
        // The listener's real port is read back from its bound endpoint, so the proxy can reach
        // it.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
        Settings.Default.LastUpdateCheck = lastCheck;
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = proxy;
        if (server != null)
            server.Stop();
    }

    [Fact]
    public void AHigherNumberAnswersTrueAndIsRemembered()
    {
        // A 1990 last-check date puts the check window long past, so the server is asked.
        Serve((CBFlags.uVersion + 1).ToString(), new DateTime(1990, 1, 1));
        Assert.True(UpdateManager.IsAvailable());
        Assert.True(DateTime.Now.Subtract(Settings.Default.LastUpdateCheck).TotalMinutes < 1);
    }

    [Fact]
    public void TheSameNumberAnswersFalse()
    {
        Serve(CBFlags.uVersion.ToString(), new DateTime(1990, 1, 1));
        Assert.False(UpdateManager.IsAvailable());
    }

    [Fact]
    public void ACheckWithinThreeDaysDoesNotAskTheServer()
    {
        // Two days ago falls inside the three-day window, so false is expected even though the
        // server offers a higher number.
        Serve((CBFlags.uVersion + 1).ToString(), DateTime.Now.AddDays(-2));
        Assert.False(UpdateManager.IsAvailable());
    }

    [Fact]
    public void TheDialogTellsOfANewerVersion()
    {
        Serve((CBFlags.uVersion + 1).ToString(), new DateTime(1990, 1, 1));
        using (OpenedDialog opened = new OpenedDialog())
            Assert.True(opened.Item("A newer version is available.").Available);
    }

    [Fact]
    public void DoPostSendsAFormPostAndReturnsTheAnswer()
    {
        // Briefly binding port 0 finds a free port for the HttpListener prefix.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/post/";
        free.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // Echoing method, content type and body lets one assertion check all three.
            byte[] answer = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.ContentType + " " + body);
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        });

        Assert.Equal("POST application/x-www-form-urlencoded a=1&b=%C3%A9", PostTools.DoPost(url, "a=1&b=%C3%A9"));
        listener.Stop();
    }
}
