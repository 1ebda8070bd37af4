using System;

namespace QUADETRA.QUADETRAEventerBus
{
	/// <summary>
	/// Hands every fired eventer to the OnEventer subscribers.
	/// </summary>
	public class EventerBus
	{
		static readonly EventerBus instance = new EventerBus();

		public static EventerBus Instance
		{
			get { return instance; }
		}

		public event Action<IEventer> OnEventer;

		public void FireEventer(IEventer eventer)
		{
			Action<IEventer> handler = OnEventer;
			if (handler != null)
				handler(eventer);
		}
	}
}
