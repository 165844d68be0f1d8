// Stands in for UnityEngine.WWW: a real HTTP GET (System.Net.Http) that a coroutine waits on until the answer arrives.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task request;

		public string text { get; private set; }

		public string error { get; private set; }

		// a frame here takes no real time: while the answer is out, each frame waits up to its real length for it
		public override bool keepWaiting => !request.Wait(System.TimeSpan.FromSeconds(Time.unscaledDeltaTime));

		public WWW(string url)
		{
			GameServer.ServeAt(url);
			request = get(url);
		}

		async Task get(string url)
		{
			try
			{
				using (HttpResponseMessage answer = await client.GetAsync(url))
				{
					text = await answer.Content.ReadAsStringAsync();
					if (!answer.IsSuccessStatusCode)
						error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
			}
			catch (HttpRequestException e)
			{
				error = e.Message;
			}
		}
	}
}
