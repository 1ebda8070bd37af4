/*
 * Holds the lives configuration: a manager count plus an array of entries, each giving a manager's
 * identifier, life and extra-life target times, lives cap, free refills and two display messages.
 */
using System;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.Lives
{
	public class LivesSettings : SettingsObject<LivesSettings>
	{
		public int numberOfManagers;
		public ManagerInfo[] managersInfo;

		[Serializable]
		public struct ManagerInfo
		{
			public bool foldout;
			public string managerIdentifier;
			public int lifeTargetTime;
			public int extraLifeTargetTime;
			public int maxNumberOfLives;
			public int numberOfFreeRefills;
			public string nextLifeMessage;
			public string fullLivesMessage;
		}
	}
}
