namespace QUADETRA.Lives
{
	public static class LivesFactory
	{
		private static readonly LivesManager manager = new LivesManager();

		public static LivesManager Get(LivesIdentifiers id) { return manager; } // placeholder: issue [lives]
	}
}
