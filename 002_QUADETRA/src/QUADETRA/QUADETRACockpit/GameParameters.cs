using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The game's parameters from the server.
	/// </summary>
	public class GameParameters : SyncObjectParams<GameParameters>
	{
		public static GameParameters Instance(int userId, int gameId)
		{
			return InstanceP(userId, gameId);
		}

		protected override void AcquireData(params object[] args) { } // placeholder: issue [cockpit]
	}
}
