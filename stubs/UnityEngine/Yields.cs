// Stand-in for what the Unity engine's coroutines wait on: frames, seconds, the end of the frame,
// another coroutine, a scene load (AsyncOperation) and a web request (WWW, a real HTTP GET that
// honours the HTTP_PROXY setting; a failed request leaves its text empty).
using System.Collections;
using System.Net.Http;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal long resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		internal bool additive;

		public bool allowSceneActivation { get; set; } = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class WWW
	{
		public WWW(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(5) })
				{
					text = client.GetStringAsync(url).GetAwaiter().GetResult();
				}
			}
			catch (System.Exception)
			{
				text = string.Empty;
			}
		}

		public string text { get; private set; }
	}
}
