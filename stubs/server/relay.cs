// A plain stand-in for the game's servers: HTTP pages answered from queues the operator fills, and a websocket relay
// that sends every text to every client. No game rules: the operator (stdin or a test calling Command) plays the server.
// As the crash-game server (crash), a client's text is only printed, and a beep is answered to its sender alone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace server
{
	public class relay
	{
		public List<string> received = new List<string>();
		public int clients;
		bool crash;
		WebApplication app;
		CancellationTokenSource stopping = new CancellationTokenSource();
		ConcurrentDictionary<string, ConcurrentQueue<string>> answers = new ConcurrentDictionary<string, ConcurrentQueue<string>>();
		ConcurrentDictionary<WebSocket, SemaphoreSlim> sockets = new ConcurrentDictionary<WebSocket, SemaphoreSlim>();

		// starts listening on 127.0.0.1:port and returns once it accepts connections
		public static relay Start(int port, bool crash = false)
		{
			relay r = new relay { crash = crash };
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.Services.AddSingleton<IHostLifetime, quietlifetime>();
			builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
			r.app = builder.Build();
			r.app.UseWebSockets();
			r.app.Run(r.Serve);
			r.app.StartAsync().GetAwaiter().GetResult();
			return r;
		}

		// exactly what a stdin line does
		public void Command(string line)
		{
			line = (line ?? "").TrimEnd('\r', '\n');
			if (line.Trim() == "")
			{
				return;
			}
			if (line.StartsWith("{") || line.StartsWith("["))
			{
				Task.Run(() => Broadcast(line)).GetAwaiter().GetResult();
				return;
			}
			int space = line.IndexOf(' ');
			string page = (space < 0 ? line : line.Substring(0, space)).TrimStart('/');
			string text = space < 0 ? "" : line.Substring(space + 1);
			answers.GetOrAdd(page, p => new ConcurrentQueue<string>()).Enqueue(text);
		}

		public string[] Received()
		{
			lock (received)
			{
				return received.ToArray();
			}
		}

		public void Stop()
		{
			stopping.Cancel();
			app.StopAsync().GetAwaiter().GetResult();
			app.DisposeAsync().AsTask().GetAwaiter().GetResult();
		}

		void Print(string line)
		{
			lock (received)
			{
				received.Add(line);
				Console.Out.WriteLine(line);
				Console.Out.Flush();
			}
		}

		async Task Serve(HttpContext c)
		{
			if (c.WebSockets.IsWebSocketRequest)
			{
				await Relay(await c.WebSockets.AcceptWebSocketAsync());
				return;
			}
			bool post = HttpMethods.IsPost(c.Request.Method);
			string body = "";
			if (post && c.Request.HasFormContentType)
			{
				IFormCollection form = await c.Request.ReadFormAsync();
				body = string.Join("&", form.Select(f => f.Key + "=" + f.Value));
			}
			else if (post)
			{
				body = await new StreamReader(c.Request.Body).ReadToEndAsync();
			}
			Print(c.Request.Method + " " + c.Request.Path + c.Request.QueryString + (body == "" ? "" : " " + body));
			ConcurrentQueue<string> queue;
			string answer = null;
			if (answers.TryGetValue(c.Request.Path.Value.TrimStart('/'), out queue))
			{
				queue.TryDequeue(out answer);
			}
			if (answer == null && post)
			{
				c.Response.ContentType = "text/plain; charset=utf-8";
				return;
			}
			if (answer == null)
			{
				c.Response.StatusCode = 404;
				return;
			}
			if (answer.StartsWith("@file:"))
			{
				string path = answer.Substring("@file:".Length);
				string type;
				if (!File.Exists(path))
				{
					c.Response.StatusCode = 404;
					return;
				}
				if (!new FileExtensionContentTypeProvider().TryGetContentType(path, out type))
				{
					type = "application/octet-stream";
				}
				c.Response.ContentType = type;
				await c.Response.Body.WriteAsync(await File.ReadAllBytesAsync(path));
				return;
			}
			c.Response.ContentType = "text/plain; charset=utf-8";
			await c.Response.WriteAsync(answer, Encoding.UTF8);
		}

		async Task Relay(WebSocket ws)
		{
			sockets[ws] = new SemaphoreSlim(1);
			Interlocked.Increment(ref clients);
			Print("WS open");
			byte[] buffer = new byte[16384];
			MemoryStream message = new MemoryStream();
			try
			{
				while (true)
				{
					WebSocketReceiveResult r = await ws.ReceiveAsync(buffer, stopping.Token);
					if (r.MessageType == WebSocketMessageType.Close)
					{
						await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
						break;
					}
					message.Write(buffer, 0, r.Count);
					if (!r.EndOfMessage)
					{
						continue;
					}
					string text = Encoding.UTF8.GetString(message.ToArray());
					message.SetLength(0);
					if (r.MessageType == WebSocketMessageType.Text)
					{
						Print("WS " + text);
						if (!crash)
						{
							await Broadcast(text);
						}
						else if (text.Contains("'key':'beep'"))
						{
							await Broadcast("{'key':'beep','result':'1'}", ws);
						}
					}
				}
			}
			catch (Exception)
			{
				// the client went away or the relay is stopping
			}
			finally
			{
				sockets.TryRemove(ws, out SemaphoreSlim gone);
				Interlocked.Decrement(ref clients);
				Print("WS closed");
			}
		}

		// sends the text to every connected client (or to the one given), one send at a time per client
		async Task Broadcast(string text, WebSocket only = null)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			foreach (KeyValuePair<WebSocket, SemaphoreSlim> s in sockets.ToArray())
			{
				if (only != null && s.Key != only)
				{
					continue;
				}
				await s.Value.WaitAsync();
				try
				{
					if (s.Key.State == WebSocketState.Open)
					{
						await s.Key.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
					}
				}
				catch (Exception)
				{
					// a client that went away is dropped by its own receive loop
				}
				finally
				{
					s.Value.Release();
				}
			}
		}
	}

	// no Ctrl+C / SIGTERM hooks: the process simply ends when killed, and a test's own process is left alone
	class quietlifetime : IHostLifetime
	{
		public Task WaitForStartAsync(CancellationToken token)
		{
			return Task.CompletedTask;
		}

		public Task StopAsync(CancellationToken token)
		{
			return Task.CompletedTask;
		}
	}
}
