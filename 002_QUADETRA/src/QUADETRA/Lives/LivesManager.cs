using System;

namespace QUADETRA.Lives
{
	/// <summary>
	/// Lives that come back over time, free refills and one rewarded extra life.
	/// </summary>
	public class LivesManager
	{
		public struct FillLife
		{
			public int fillLifeIndex;
			public float fillLifePercentage;
		}

		public event Action onSetLives;
		public event Action onLivesAdded;
		public event Action onLivesConsumed;
		public event Action onLivesRefilled;
		public event Action onExtraLifeAdded;
		public event Action onExtraLifeConsumed;

		public bool CanConsumeLives() { return false; } // placeholder: issue [lives]
		public bool HasFreeRefills() { return false; } // placeholder: issue [lives]
		public bool CanAddExtraLife() { return false; } // placeholder: issue [lives]
		public bool CanConsumeExtraLife() { return false; } // placeholder: issue [lives]
		public bool CanFill() { return false; } // placeholder: issue [lives]
		public void AddExtraLife() { } // placeholder: issue [lives]
		public void ConsumeLives(int count) { } // placeholder: issue [lives]
		public void ConsumeFreeRefill() { } // placeholder: issue [lives]
		public void RefillLives() { } // placeholder: issue [lives]
		public float GetTimeToFullLivesInSeconds() { return 0; } // placeholder: issue [lives]
		public int GetMaxLivesAmount() { return 0; } // placeholder: issue [lives]
		public int GetCurrentLives() { return 0; } // placeholder: issue [lives]
		public FillLife GetPercentageToNextLife() { return new FillLife(); } // placeholder: issue [lives]
		public string MessageToDisplay() { return string.Empty; } // placeholder: issue [lives]
	}
}
