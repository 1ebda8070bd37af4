namespace QUADETRA.QUADETRAUtils
{
	/// <summary>
	/// One lazily made T per process; Init runs once, on creation.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		static readonly object sync = new object();
		static T instance;

		public static T Instance
		{
			get
			{
				lock (sync)
				{
					if (instance == null)
					{
						instance = new T();
						((Singleton<T>)(object)instance).Init();
					}
					return instance;
				}
			}
		}

		protected virtual void Init()
		{
		}
	}
}
