// Stands in for the game's server: answers GetCS, GetMailList and GetNotice on this machine with the JSON files in Server/ beside the program.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public static class GameServer
{
	static HttpListener listener;

	// a web request to an address on this machine starts the server there, unless it already serves
	internal static void ServeAt(string url)
	{
		Uri uri = new Uri(url);
		if (listener != null && listener.IsListening || !uri.IsLoopback)
			return;
		listener = new HttpListener();
		listener.Prefixes.Add(uri.GetLeftPart(UriPartial.Authority) + "/");
		try
		{
			listener.Start();
		}
		catch (HttpListenerException)
		{
			return; // another program on this machine holds the address and answers there
		}
		Task.Run(serve);
	}

	static async Task serve()
	{
		while (true)
		{
			HttpListenerContext context = await listener.GetContextAsync();
			string file = Path.Combine(AppContext.BaseDirectory, "Server", Path.GetFileName(context.Request.Url.AbsolutePath) + ".json");
			bool found = File.Exists(file);
			context.Response.StatusCode = found ? 200 : 404;
			context.Response.ContentType = "application/json; charset=utf-8";
			if (found)
				context.Response.OutputStream.Write(File.ReadAllBytes(file));
			context.Response.Close();
		}
	}
}
