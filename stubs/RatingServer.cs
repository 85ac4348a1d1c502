// Stands in for the game's rating server: serves rates.xml over HTTP on localhost.
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

/// <summary>
/// Answers every request on the URL's host and port with rates.xml, reread each time; Start does
/// nothing while a listener runs.
/// </summary>
public static class RatingServer {
    static HttpListener listener;

    public static void Start(string url) {
        if (listener != null) return;
        HttpListener l = new HttpListener();
        l.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
        try {
            l.Start();
        } catch (HttpListenerException e) when (e.ErrorCode == 98 || e.ErrorCode == 48) {
            Host.Write("log: rating server: " + e.Message);
            return;
        }
        listener = l;
        l.BeginGetContext(Serve, l);
    }

    static void Serve(IAsyncResult r) {
        HttpListener l = (HttpListener)r.AsyncState;
        HttpListenerContext c;
        try {
            c = l.EndGetContext(r);
            l.BeginGetContext(Serve, l);
        } catch (ObjectDisposedException) {
            return;
        } catch (HttpListenerException) {
            return;
        }
        byte[] b = Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "rates.xml")));
        c.Response.ContentType = "text/xml";
        c.Response.ContentLength64 = b.Length;
        c.Response.OutputStream.Write(b, 0, b.Length);
        c.Response.Close();
    }

    public static void Stop() {
        if (listener == null) return;
        listener.Close();
        listener = null;
    }
}
