// Stand-in for Unity's WWW and WWWForm: no sockets; each request goes in process to the stand-in server for
// its URL's host and is answered on a later frame (Host.Later). An unknown host or path, or a lost
// connection (Host.Offline), gives www.error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
		internal readonly Dictionary<string, byte[]> BinaryFields = new Dictionary<string, byte[]>();

		public void AddField(string fieldName, string value)
		{
			Fields[fieldName] = value;
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			BinaryFields[fieldName] = contents;
		}
	}

	public class WWW : CustomYieldInstruction
	{
		// The stand-in servers by host: (url, form) -> text, or null for a path they do not serve.
		static readonly Dictionary<string, Func<Uri, WWWForm, string>> Servers = new Dictionary<string, Func<Uri, WWWForm, string>>
		{
			{ "api.game.example", OperationsPlatformServer.Answer },
			{ "game.lanveza.example", AlipayOrderServer.Answer },
			{ FB.PictureHost, (uri, form) => "" },
		};

		Texture2D _texture;

		public WWW(string url) : this(url, new WWWForm())
		{
		}

		public WWW(string url, WWWForm form)
		{
			text = "";
			Host.Later(() =>
			{
				Uri uri = new Uri(url);
				Func<Uri, WWWForm, string> server;
				if (Host.Offline)
					error = "Couldn't connect to host '" + uri.Host + "'";
				else if (!Servers.TryGetValue(uri.Host, out server))
					error = "Couldn't resolve host '" + uri.Host + "'";
				else if ((text = server(uri, form)) == null)
				{
					text = "";
					error = "404 Not Found";
				}
				isDone = true;
			});
		}

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		// The answer as a picture: a blank texture.
		public Texture2D texture
		{
			get
			{
				if (_texture == null && isDone && error == null)
					_texture = new Texture2D(64, 64);
				return _texture;
			}
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}
	}
}
