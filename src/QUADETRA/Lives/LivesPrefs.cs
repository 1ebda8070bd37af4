/*
 * Persists one lives manager's saved state in ExtendedPlayerPrefs, under keys prefixed by that
 * manager's identifier so that several managers can share one store without clashing. Each
 * property reads its key on every get and falls back to zero, false or DateTime.MinValue when
 * nothing is saved. Each set writes the key and then calls ExtendedPlayerPrefs.Flush. Dates and
 * doubles go through invariant-culture strings, while ints, bools and the one float use typed
 * calls. The object caches nothing, so two instances built with the same identifier read and write
 * the same entries.
 */
using System;
using System.Globalization;
using QUADETRA.QUADETRAExtendedPlayerPrefs;

namespace QUADETRA.Lives
{
	public class LivesPrefs
	{
		private const string FIRST_RUN = "FirstRun";
		private const string EXIT_DATE_TIME = "ExitDateTime";
		private const string EXIT_LIVES_AMOUNT = "ExitLivesAmount";
		private const string EXIT_REMAINING_TIME = "ExitRemainingTime";
		private const string FREE_REFILL_COUNTER = "FreeRefillsCounter";
		private const string EXIT_EXTRA_LIFE_SLOT_OCCUPIED = "ExitExtraLifeSlotOccupied";
		private const string EXIT_EXTRA_LIFE_TIMER_STATE = "ExitExtraLifeTimerState";
		private const string EXIT_EXTRA_LIFE_REMAINING_SECONDS = "ExitExtraLifeRemainingSeconds";
        private const string EXIT_TIME_TO_FULL_HEARTS = "ExitTimeToFullHearts";
        private const string MAX_LIVES_AMOUNT = "MaxLivesAmount";


        /// <summary>
        /// Prefix shared by every key this instance touches; it is set once in the constructor and
        /// never changed.
        /// </summary>
        private string identifier;

		public LivesPrefs(string identifier)
		{
			this.identifier = identifier;
		}


		/// <summary>
		/// With identifier "Hearts" the lives count is stored as "Hearts_ExitLivesAmount"; a null
		/// identifier still yields keys that begin with a bare underscore.
		/// </summary>
		private string GetIdentifier()
		{
			return identifier + "_";
		}

		public bool FirstRun
		{
			get
			{
				return ExtendedPlayerPrefs.GetBool(GetIdentifier() + FIRST_RUN, false);
			}
			set
			{
				ExtendedPlayerPrefs.SetBool(GetIdentifier() + FIRST_RUN, true);
				ExtendedPlayerPrefs.Flush();
			}
		}

		public DateTime ExitTime
		{
			get
			{
				// The date is kept as round-trip text, the same in every culture. With no saved
				// value, the default is DateTime.MinValue turned to text and parsed back.
				return DateTime.Parse(ExtendedPlayerPrefs.GetString(GetIdentifier() + EXIT_DATE_TIME, new System.DateTime().ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}

			set
			{
				ExtendedPlayerPrefs.SetString(GetIdentifier() + EXIT_DATE_TIME, value.ToString("o"));
				ExtendedPlayerPrefs.Flush();
			}
		}

		/// <summary>
		/// Lives count at the last save; reads as 0 when nothing has been saved under this
		/// identifier.
		/// </summary>
		public int CurrLivesAmount
		{
			get
			{
				return ExtendedPlayerPrefs.GetInt(GetIdentifier() + EXIT_LIVES_AMOUNT, 0);
			}

			set
			{
				ExtendedPlayerPrefs.SetInt(GetIdentifier() + EXIT_LIVES_AMOUNT, value);
				ExtendedPlayerPrefs.Flush();
			}
		}

		public double RemainingSeconds
		{
			get
			{
				// Doubles are stored as strings rather than floats to keep full double precision,
				// written and read in the invariant culture.
				return double.Parse(ExtendedPlayerPrefs.GetString(GetIdentifier() + EXIT_REMAINING_TIME, 0d.ToString()), CultureInfo.InvariantCulture);
			}

			set
			{
				ExtendedPlayerPrefs.SetString(GetIdentifier() + EXIT_REMAINING_TIME, value.ToString(CultureInfo.InvariantCulture));
				ExtendedPlayerPrefs.Flush();
			}
		}

		/// <summary>
		/// Free-refill count under its own key, read as 0 until the setter has run once.
		/// </summary>
		public int RefillCounter
		{
			get
			{
				return ExtendedPlayerPrefs.GetInt(GetIdentifier() + FREE_REFILL_COUNTER, 0);
			}

			set
			{
				ExtendedPlayerPrefs.SetInt(GetIdentifier() + FREE_REFILL_COUNTER, value);
				ExtendedPlayerPrefs.Flush();
			}
		}

		/// <summary>
		/// Both extra-life flags read as false until saved, so a fresh identifier starts with the
		/// slot empty and the timer off.
		/// </summary>
		public bool ExtraLifeSlotOccupied
		{
			get
			{
				return ExtendedPlayerPrefs.GetBool(GetIdentifier() + EXIT_EXTRA_LIFE_SLOT_OCCUPIED, false);
			}
			set
			{
				ExtendedPlayerPrefs.SetBool(GetIdentifier() + EXIT_EXTRA_LIFE_SLOT_OCCUPIED, value);
				ExtendedPlayerPrefs.Flush();
			}
		}

		public bool ExtraLifeTimerState
		{
			get
			{
				return ExtendedPlayerPrefs.GetBool(GetIdentifier() + EXIT_EXTRA_LIFE_TIMER_STATE, false);
			}
			set
			{
				ExtendedPlayerPrefs.SetBool(GetIdentifier() + EXIT_EXTRA_LIFE_TIMER_STATE, value);
				ExtendedPlayerPrefs.Flush();
			}
		}

		public double ExtraLifeRemainingSeconds
		{
			get
			{
				// Same string round trip as RemainingSeconds. With no saved value it reads as zero.
				return double.Parse(ExtendedPlayerPrefs.GetString(GetIdentifier() + EXIT_EXTRA_LIFE_REMAINING_SECONDS, 0d.ToString()), CultureInfo.InvariantCulture);
			}

			set
			{
				ExtendedPlayerPrefs.SetString(GetIdentifier() + EXIT_EXTRA_LIFE_REMAINING_SECONDS, value.ToString(CultureInfo.InvariantCulture));
				ExtendedPlayerPrefs.Flush();
			}
		}

        /// <summary>
        /// Unlike the two double properties, this value goes through the typed float call, so it
        /// carries only float precision.
        /// </summary>
        public float TimeToFullLives
        {
            get
            {
                return ExtendedPlayerPrefs.GetFloat(GetIdentifier() + EXIT_TIME_TO_FULL_HEARTS, 0);
            }

            set
            {
                ExtendedPlayerPrefs.SetFloat(GetIdentifier() + EXIT_TIME_TO_FULL_HEARTS, value);
                ExtendedPlayerPrefs.Flush();
            }
        }

        /// <summary>
        /// Reads as 0 until a value has been saved under this identifier.
        /// </summary>
        public int MaxLivesAmount
        {
            get
            {
                return ExtendedPlayerPrefs.GetInt(GetIdentifier() + MAX_LIVES_AMOUNT, 0);
            }

            set
            {
                ExtendedPlayerPrefs.SetInt(GetIdentifier() + MAX_LIVES_AMOUNT, value);
                ExtendedPlayerPrefs.Flush();
            }
        }



        /// <summary>
        /// Writes nothing itself; every setter above already makes this same call after its own
        /// write.
        /// </summary>
        public void Flush()
        {
			ExtendedPlayerPrefs.Flush();
		}
	}
}
