using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// This game as the Cockpit server knows it (CockpitSettings); ready at once.
	/// </summary>
	public class Game : SyncObject<Game>
	{
		public int Id { get; private set; }
		public string Platform { get; private set; }

		protected override void AcquireData()
		{
			Id = CockpitSettings.Instance.GameId;
			Platform = CockpitSettings.Instance.Platform;
		}

		public override string ToString()
		{
			return string.Format("[Game: Id={0}, Platform={1}]", Id, Platform);
		}
	}
}
