// Stand-in for Unity's engine (UnityEngine): only what the game's scripts call, enough for them to run.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value)
		{
			fields.Add(new KeyValuePair<string, string>(name, value));
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task task;
		volatile bool done;
		string failure;
		byte[] body = new byte[0];
		bool failed;

		public WWW(string url)
		{
			task = Task.Run(() => Fetch(() => client.GetAsync(url)));
		}

		public WWW(string url, WWWForm form)
		{
			var pairs = new List<KeyValuePair<string, string>>(form.fields);
			task = Task.Run(() => Fetch(() => client.PostAsync(url, new FormUrlEncodedContent(pairs))));
		}

		async Task Fetch(Func<Task<HttpResponseMessage>> send)
		{
			try
			{
				using (HttpResponseMessage answer = await send())
				{
					body = await answer.Content.ReadAsByteArrayAsync();
					if (!answer.IsSuccessStatusCode)
					{
						failure = (int)answer.StatusCode + " " + (string.IsNullOrEmpty(answer.ReasonPhrase) ? answer.StatusCode.ToString() : answer.ReasonPhrase);
					}
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				failed = true;
			}
			finally
			{
				done = true;
			}
		}

		void Wait()
		{
			if (!done)
			{
				task.Wait();
			}
		}

		// lets the downloaded bytes go
		public void Dispose()
		{
			Wait();
			body = new byte[0];
		}

		public bool isDone
		{
			get { return done; }
		}

		public string error
		{
			get
			{
				Wait();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				Wait();
				return body;
			}
		}

		public string text
		{
			get
			{
				Wait();
				return Encoding.UTF8.GetString(body);
			}
		}

		public Texture2D texture
		{
			get
			{
				Wait();
				if (failed)
				{
					return null;
				}
				// Only the size is read, from the big-endian bytes at 16 and 20, and a body
				// without the eight-byte header below yields an empty 8 by 8 texture; Unity
				// decodes the image itself, PNG or JPG.
				byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
				bool isPng = body.Length >= 24;
				for (int i = 0; isPng && i < png.Length; i++)
				{
					isPng = body[i] == png[i];
				}
				if (!isPng)
				{
					return new Texture2D(8, 8);
				}
				return new Texture2D(BigEndian(body, 16), BigEndian(body, 20));
			}
		}

		static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class Font : Object
	{
	}
}
