// Stand-ins for outside services (not rebuilt): the analytics service, the device's share sheet and
// the publish-check server (a loopback HttpListener answering each path with the text it is given).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Analytics
{
	public class CGoogleAnalytics : SingletonMonoBehaviour<CGoogleAnalytics>
	{
		public void Tracking(string category, string action, string label, int value)
		{
			Debug.Log(string.Format("Analytics: {0}/{1}/{2}/{3}", category, action, label, value));
		}
	}
}

namespace jp.co.Fentatro.CQCommon.Social
{
	public enum SocialType { TWITTER, FACEBOOK, LINE }

	/// <summary>The share sheet here shares at once and calls done.</summary>
	public class SocialSharer : SingletonMonoBehaviour<SocialSharer>
	{
		public Action done;
		public Action cancel;

		public void Tweet(SocialType type, string text, string url, string imagePath)
		{
			Debug.Log(string.Format("Share: {0} \"{1}\" {2} {3}", type, text, url, imagePath));
			if (done != null) done();
		}
	}
}

public sealed class PublishCheckServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, string> answers;

	/// <param name="prefix">e.g. http://localhost:18765/</param>
	/// <param name="answers">the text for each path, e.g. "/ads" → "1"</param>
	public PublishCheckServer(string prefix, Dictionary<string, string> answers)
	{
		this.answers = answers;
		listener.Prefixes.Add(prefix);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string text;
			lock (answers)
			{
				if (!answers.TryGetValue(context.Request.Url.AbsolutePath, out text)) context.Response.StatusCode = 404;
			}
			var body = Encoding.UTF8.GetBytes(text ?? "");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
