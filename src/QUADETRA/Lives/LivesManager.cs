using System;
using UnityEngine;

namespace QUADETRA.Lives
{
	/// <summary>
	/// Lives that come back one per lifeTargetTime up to the maximum, free refills, and one extra life slot
	/// for a rewarded video that can be filled again extraLifeTargetTime after it was last filled. Time
	/// runs on Time.realtimeSinceStartup; every change is saved to LivesPrefs with the time of saving, so a
	/// restart counts the time spent away.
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

		private readonly LivesSettings.ManagerInfo info;
		private readonly LivesPrefs prefs;
		private int lives;
		private double remaining;		// seconds to the next life, while lives are below the maximum
		private bool extraLife;			// the slot holds a life
		private bool extraTimer;		// the slot can't be filled again before extraRemaining runs out
		private double extraRemaining;
		private float lastTick;

		public LivesManager(string identifier)
		{
			info = Array.Find(LivesSettings.Instance.managersInfo, m => m.managerIdentifier == identifier);
			prefs = new LivesPrefs(identifier);
			lastTick = Time.realtimeSinceStartup;
			if (!prefs.FirstRun)
			{
				prefs.FirstRun = true;
				lives = info.maxNumberOfLives;
			}
			else
			{
				lives = Math.Min(prefs.CurrLivesAmount, info.maxNumberOfLives);
				remaining = prefs.RemainingSeconds;
				extraLife = prefs.ExtraLifeSlotOccupied;
				extraTimer = prefs.ExtraLifeTimerState;
				extraRemaining = prefs.ExtraLifeRemainingSeconds;
				Advance((DateTime.Now - prefs.ExitTime).TotalSeconds);
			}
			Save();
		}

		private void Tick()
		{
			float now = Time.realtimeSinceStartup;
			float passed = now - lastTick;
			lastTick = now;
			Advance(passed);
		}

		private void Advance(double seconds)
		{
			if (seconds <= 0)
				return;
			if (extraTimer && (extraRemaining -= seconds) <= 0)
			{
				extraTimer = false;
				extraRemaining = 0;
			}
			if (lives >= info.maxNumberOfLives)
				return;
			int before = lives;
			remaining -= seconds;
			while (remaining <= 0 && lives < info.maxNumberOfLives)
			{
				lives++;
				remaining += info.lifeTargetTime;
			}
			if (lives > before)
			{
				if (lives == info.maxNumberOfLives)
					remaining = 0;
				Save();
				onLivesAdded?.Invoke();
			}
		}

		private void Save()
		{
			prefs.ExitTime = DateTime.Now;
			prefs.CurrLivesAmount = lives;
			prefs.RemainingSeconds = remaining;
			prefs.ExtraLifeSlotOccupied = extraLife;
			prefs.ExtraLifeTimerState = extraTimer;
			prefs.ExtraLifeRemainingSeconds = extraRemaining;
			prefs.TimeToFullLives = GetTimeToFull();
			prefs.MaxLivesAmount = info.maxNumberOfLives;
		}

		private float GetTimeToFull()
		{
			return lives >= info.maxNumberOfLives ? 0 : (float)(remaining + (info.maxNumberOfLives - lives - 1) * info.lifeTargetTime);
		}

		// The extra life counts as a play.
		public bool CanConsumeLives()
		{
			Tick();
			return lives > 0 || extraLife;
		}

		public bool HasFreeRefills()
		{
			return prefs.RefillCounter < info.numberOfFreeRefills;
		}

		public bool CanAddExtraLife()
		{
			Tick();
			return !extraLife && !extraTimer;
		}

		public bool CanConsumeExtraLife()
		{
			return extraLife;
		}

		public bool CanFill()
		{
			Tick();
			return lives < info.maxNumberOfLives;
		}

		public void AddExtraLife()
		{
			Tick();
			extraLife = extraTimer = true;
			extraRemaining = info.extraLifeTargetTime;
			Save();
			onExtraLifeAdded?.Invoke();
		}

		// The extra life goes first; the count-down starts when a full set is broken into.
		public void ConsumeLives(int count)
		{
			Tick();
			bool extra = extraLife && count > 0;
			if (extra)
			{
				extraLife = false;
				count--;
			}
			if (count > 0 && lives == info.maxNumberOfLives)
				remaining = info.lifeTargetTime;
			lives = Math.Max(0, lives - count);
			Save();
			if (extra)
				onExtraLifeConsumed?.Invoke();
			onLivesConsumed?.Invoke();
		}

		public void ConsumeFreeRefill()
		{
			prefs.RefillCounter++;
			RefillLives();
		}

		public void RefillLives()
		{
			Tick();
			lives = info.maxNumberOfLives;
			remaining = 0;
			Save();
			onLivesRefilled?.Invoke();
		}

		public float GetTimeToFullLivesInSeconds()
		{
			Tick();
			return GetTimeToFull();
		}

		public int GetMaxLivesAmount()
		{
			return info.maxNumberOfLives;
		}

		public int GetCurrentLives()
		{
			Tick();
			return lives;
		}

		// The life being filled is the first empty one.
		public FillLife GetPercentageToNextLife()
		{
			Tick();
			FillLife fill = new FillLife();
			fill.fillLifeIndex = lives;
			fill.fillLifePercentage = lives >= info.maxNumberOfLives ? 1 : (float)(1 - remaining / info.lifeTargetTime);
			return fill;
		}

		// nextLifeMessage takes the time to the next life as {0}, in minutes and seconds.
		public string MessageToDisplay()
		{
			Tick();
			if (lives >= info.maxNumberOfLives)
				return info.fullLivesMessage;
			return string.Format(info.nextLifeMessage, TimeSpan.FromSeconds(Math.Ceiling(remaining)).ToString(@"mm\:ss"));
		}
	}
}
