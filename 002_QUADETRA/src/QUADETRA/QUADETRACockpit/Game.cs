using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	public class Game : SyncObject<Game>
	{
		public int Id { get { return 0; } } // placeholder: issue [cockpit]
		public string Platform { get { return string.Empty; } } // placeholder: issue [cockpit]

		protected override void AcquireData() { } // placeholder: issue [cockpit]

		public override string ToString()
		{
			return string.Format("[Game: Id={0}, Platform={1}]", Id, Platform);
		}
	}
}
