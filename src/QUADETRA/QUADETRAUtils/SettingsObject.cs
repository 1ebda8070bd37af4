using Newtonsoft.Json;
using UnityEngine;

namespace QUADETRA.QUADETRAUtils
{
	/// <summary>
	/// Settings read once from the text asset named after T (Resources/T.json), else T's defaults.
	/// </summary>
	public class SettingsObject<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					TextAsset asset = Resources.Load(typeof(T).Name) as TextAsset;
					if (asset != null)
						instance = JsonConvert.DeserializeObject<T>(asset.text,
							new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
					if (instance == null)
						instance = new T();
				}
				return instance;
			}
		}
	}
}
