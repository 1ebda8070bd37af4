using UnityEngine;

namespace QUADETRA.Lives
{
	/// <summary>
	/// One heart icon of a LivesView.
	/// </summary>
	public class LivesLife : MonoBehaviour
	{
		public enum LifeType { Normal, RewardedVideo }

		public enum LifeStatus { Full, Empty }

		private LifeStatus status;

		public void InitRenewableLife(LifeType type, LivesView view, int layer, int sortingOrder, string sortingLayer) { } // placeholder: issue [lives]
		public void SetRewardedLife(bool shown) { } // placeholder: issue [lives]
		public void FillLife(float percentage) { } // placeholder: issue [lives]

		public void SetLife(LifeStatus status)
		{
			this.status = status; // placeholder: issue [lives]
		}

		public LifeStatus GetStatus()
		{
			return status;
		}
	}
}
