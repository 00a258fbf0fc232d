using System;
using System.Text;
using System.Net;
using System.IO;

public static class PostTools
{
    /// <summary>
    /// Posts the given parameters to the given URL.
    /// </summary>
    /// <param name="url">The URL the request is for.</param>
    /// <param name="parameters">The parameters to post.</param>
    /// <returns>The server's returned response.</returns>
    public static string DoPost(string url, string parameters)
    {
        WebRequest req = WebRequest.Create(url);
        req.ContentType = "application/x-www-form-urlencoded";
        req.Method = "POST";

        // The parameters must already be URL-encoded; they are only converted to UTF-8 bytes here.
        byte[] bytes = Encoding.UTF8.GetBytes(parameters);
        // The content length has to be set before the request stream is opened.
        req.ContentLength = bytes.Length;
        using (Stream os = req.GetRequestStream())
        {
            os.Write(bytes, 0, bytes.Length); // Push it out there
            os.Close();
        }

        // GetResponse throws on HTTP error statuses, so the null check only covers a missing
        // response.
        using (WebResponse resp = req.GetResponse())
        {
            if (resp == null)
                throw new Exception("Bad response from server.");

            using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
            {
                string s = sr.ReadToEnd();
                sr.Close();
                return s;
            }
        }
    }

    /// <summary>
    /// Retrieves a response from the given URL via GET.
    /// </summary>
    /// <param name="url">The URL to retrieve the response from.</param>
    /// <returns>The response from the server.</returns>
    public static string DoGet(string url)
    {
        // The body is always decoded as UTF-8, whatever charset the server declares.
        return Encoding.UTF8.GetString(DoGetBytes(url));
    }

    /// <summary>
    /// Retrieves a response from the given URL via GET.
    /// </summary>
    /// <param name="url">The URL to retrieve the response from.</param>
    /// <returns>The response from the server.</returns>
    public static byte[] DoGetBytes(string url)
    {
        WebClient wc = new WebClient();
        return wc.DownloadData(url);
    }
}
