using BestHTTP;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The game's parameters for this user, as the server holds them; asked again on each ReInit. Without an
	/// answer the last ones stay and initialization still ends.
	/// </summary>
	public class GameParameters : SyncObjectParams<GameParameters>
	{
		public JObject Parameters { get; private set; }

		public static GameParameters Instance(int userId, int gameId)
		{
			return InstanceP(userId, gameId);
		}

		protected override void Init()
		{
			base.Init();
			stepsToInitialize = 1;
			Parameters = new JObject();
		}

		protected override void AcquireData(params object[] args)
		{
			CockpitHttp.Get(Urls.GameParameters((int)args[0], (int)args[1]), (HTTPRequest request, HTTPResponse response) =>
			{
				JObject json = response == null ? null : CockpitHttp.ParseJson(response.DataAsText);
				if (CockpitHttp.RequestSucceeded(json) && json["data"] is JObject)
					Parameters = (JObject)json["data"];
				else
					Logger.e(Logger.Type.Cockpit, "Game parameters not received");
				StepFinished();
			}, (HTTPRequest request) => request.Send());
		}
	}
}
