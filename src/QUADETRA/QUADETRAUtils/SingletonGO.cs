using UnityEngine;

namespace QUADETRA.QUADETRAUtils
{
	/// <summary>
	/// The live T component; made on its own GameObject (named after T) when there is none, or when the
	/// last one was destroyed.
	/// </summary>
	public class SingletonGO<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}
}
