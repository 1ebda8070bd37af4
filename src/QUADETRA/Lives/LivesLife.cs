using UnityEngine;

namespace QUADETRA.Lives
{
	/// <summary>
	/// One heart icon of a LivesView: the empty (or extra life) sprite, with the full sprite in a child
	/// "Heart" over it, scaled up from nothing while the life comes back.
	/// </summary>
	public class LivesLife : MonoBehaviour
	{
		public enum LifeType { Normal, RewardedVideo }

		public enum LifeStatus { Full, Empty }

		private LifeStatus status;
		private GameObject heart;

		public void InitRenewableLife(LifeType type, LivesView view, int layer, int sortingOrder, string sortingLayer)
		{
			SpriteRenderer icon = gameObject.AddComponent<SpriteRenderer>();
			icon.sprite = type == LifeType.RewardedVideo ? view.extraLifeSprite : view.emptyLifeSprite;
			icon.sortingOrder = sortingOrder;
			icon.sortingLayerName = sortingLayer;

			heart = new GameObject("Heart");
			heart.layer = layer;
			heart.transform.SetParent(transform);
			heart.transform.localPosition = Vector3.zero;
			SpriteRenderer full = heart.AddComponent<SpriteRenderer>();
			full.sprite = view.fullLifeSprite;
			full.sortingOrder = sortingOrder + 1;
			full.sortingLayerName = sortingLayer;
			SetLife(type == LifeType.RewardedVideo ? LifeStatus.Empty : LifeStatus.Full);
		}

		// The extra life slot is shown only while the manager holds an extra life.
		public void SetRewardedLife(bool shown)
		{
			gameObject.SetActive(shown);
		}

		public void SetLife(LifeStatus status)
		{
			this.status = status;
			FillLife(status == LifeStatus.Full ? 1 : 0);
		}

		public LifeStatus GetStatus()
		{
			return status;
		}

		public void FillLife(float percentage)
		{
			heart.SetActive(percentage > 0);
			heart.transform.localScale = new Vector3(1, Mathf.Clamp01(percentage), 1);
		}
	}
}
