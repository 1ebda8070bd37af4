using System.Collections.Generic;

namespace QUADETRA.Lives
{
	public static class LivesFactory
	{
		private static Dictionary<LivesIdentifiers, LivesManager> managers = new Dictionary<LivesIdentifiers, LivesManager>();

		// One shared manager per identifier, so the scene and every view hear the same events.
		public static LivesManager Get(LivesIdentifiers id)
		{
			LivesManager manager;
			if (!managers.TryGetValue(id, out manager))
			{
				manager = new LivesManager(id.ToString());
				managers[id] = manager;
			}
			return manager;
		}
	}
}
