/*
 * Tests the online checks against a local web server. LocalServer listens on a free port and, on a
 * background thread, answers with the status named in the request path; the tests point requests
 * or the default proxy at it, then close it so the same checks must report offline.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// A web server on this machine that answers each request with the status in its path (200 for
/// any other path, such as a proxied request for www.google.com).
/// </summary>
public sealed class LocalServer : IDisposable
{
	public readonly int port = FreePort();
	readonly HttpListener listener = new HttpListener();

	public LocalServer()
	{
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					int status;
					// The path "/404" trims to "404" and sets status 404, while "/" trims to ""
					// and gets 200.
					context.Response.StatusCode = int.TryParse(context.Request.Url.AbsolutePath.Trim('/'), out status) ? status : 200;
					byte[] body = System.Text.Encoding.ASCII.GetBytes("<html>dinosaurs</html>");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
				catch (Exception) { }
			}
		}) { IsBackground = true }.Start();
	}

	public static int FreePort()
	{
		// Binding to port 0 lets the system pick a free port, which is read back and released.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>
	/// A proxy setting that sends every request to this server.
	/// </summary>
	public WebProxy proxy { get { return new WebProxy("http://127.0.0.1:" + port + "/"); } }

	public void Dispose() { listener.Close(); }
}

public class InternetTests
{
	[Fact]
	public void EveryTwoHundredReplyIsOnline()
	{
		using (LocalServer server = new LocalServer())
		{
			GameManager manager = new GameManager();
			string site = "http://127.0.0.1:" + server.port + "/";
			Assert.True(manager.IsConnected(site + "200"));
			Assert.True(manager.IsConnected(site + "299"));
			Assert.False(manager.IsConnected(site + "404"));
			// A port just freed has no listener, so connecting fails and the check must return
			// false.
			Assert.False(manager.IsConnected("http://127.0.0.1:" + LocalServer.FreePort() + "/"));
		}
	}

	[Fact]
	public void CheckerAsksThroughTheProxySetting()
	{
		using (LocalServer server = new LocalServer())
		{
			// DefaultWebProxy is process-wide, so it is reset at the end.
			WebRequest.DefaultWebProxy = server.proxy;
			Assert.True(new InternetChecker().isInternetAvailable());
			server.Dispose();
			Assert.False(new InternetChecker().isInternetAvailable());
			WebRequest.DefaultWebProxy = null;
		}
	}
}
