// Stand-in of the engine's API (UnityEngine.WWW): reads local files ("file://" URLs or paths) at once;
// no other host can be reached.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class WWW
	{
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try
			{
				if (path.Contains("://")) error = "Could not resolve host";
				else m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { error = e.Message; }
		}

		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
		// The image is not decoded: a blank texture stands for it.
		public Texture2D texture { get { return new Texture2D(2, 2); } }
	}
}
