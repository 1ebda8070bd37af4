using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QUADETRA.Lives
{
	/// <summary>
	/// Draws one manager's lives: a normal icon for each life up to the maximum, one rewarded extra
	/// life slot, and a countdown text. Redraws whenever the manager raises its events.
	/// </summary>
	public class LivesView : MonoBehaviour
	{
		//The life manager indentifier
		public LivesIdentifiers managerIdentifier;
		//The sprites used for visualization of the lives
		public Sprite fullLifeSprite;
		public Sprite emptyLifeSprite;
		public Sprite extraLifeSprite;

		public LayerMask layer;
		public int lifeSortingOrder;
		public string lifeSortingLayer;

		//The text that will be displayed on screen
		private Text textObj;
		//The rect transform that will parent all the lives
		private RectTransform livesContainerObj;


		//The associated lifemanager
		private LivesManager manager;
		private List<LivesLife> livesList;
		private LivesLife extraLife;

		private LivesLife currFillingLife;
		private int prevFillingIndex;

		private int layerIndex;

		private bool init;

		private void Awake()
		{
			textObj = transform.FindChild("DisplayText").GetComponent<Text>();
			livesContainerObj = transform.FindChild("LivesContainer").GetComponent<RectTransform>();
			// Takes the index of a single layer from its bit mask. For example, a mask value of
			// 256 gives layer 8. If several bits are set, the result is the highest set bit.
			layerIndex = (int)Mathf.Log(layer.value, 2);
			gameObject.layer = layerIndex;
			foreach(Transform child in GetComponentsInChildren<Transform>())
			{
				child.gameObject.layer = layerIndex;
			}
		}

		private void Start()
		{
			Init();
		}

		//Initialization
		public void Init()
		{
			manager = LivesFactory.Get(managerIdentifier);
			SetLives();
			
			SubscribeEvents();

			init = true;
		}

		//Sets the lives in 3 simple steps
		//1. Create the skeleton object in which lives will be created
		//2. Create the lives in the skeleton and arrange from left to right
		//3. Shows the lives: full and empty ones according to the state
		private void SetLives()
		{
			//Create
			CreateLives();
			//If we are switching the lives object, the active lives need to be set / are correct
			ShowLives();

			//Fill the availability of the extra life
			if (manager.CanConsumeExtraLife())
			{
				ShowExtraLife();
			}
		}

		//Following the container size, space each life and create them while arranging

		#region Lives Layout
		private void CreateLives()
		{
			if(livesList != null)
			{
				DestroyLives();
			}

			livesList = new List<LivesLife>();
			int maxLives = manager.GetMaxLivesAmount();
			
			float fullWidth = livesContainerObj.sizeDelta.x;

			// A maximum of zero makes this divide by zero, so the lives would be placed at
			// positions that are not valid numbers.
			float singleWidth = fullWidth / maxLives;

			// Centre of the first slot. For example, a width of 500 with 5 lives gives slots 100
			// wide, and the first centre is at -250 + 50 = -200.
			float start = -fullWidth/2 + fullWidth / maxLives * 0.5f; //Half a life from the edge + a life = center of life

			// Uses <= on purpose. It makes maxLives + 1 objects, and the last one is the extra
			// life, which starts hidden.
			for (int i = 0; i <= maxLives; i++)
			{
				GameObject life = new GameObject();
				life.transform.localScale = new Vector3(1, 1, 1);
				life.AddComponent<RectTransform>();
				life.AddComponent<LivesLife>();
				life.layer = layerIndex;
				life.transform.SetParent(livesContainerObj.transform, false);
				life.transform.localPosition = new Vector3(start, 0, 0);
				life.name = "Life_" + (i+1);
				// The extra life must be the last item so it sits at the right-hand edge when
				// RearrangeLives adds room for it.
				if (i == maxLives)
				{
					life.GetComponent<LivesLife>().InitRenewableLife(LivesLife.LifeType.RewardedVideo, this, layerIndex, lifeSortingOrder, lifeSortingLayer);
					extraLife = life.GetComponent<LivesLife>();
					extraLife.SetRewardedLife(false);
				}
				else
				{
					life.GetComponent<LivesLife>().InitRenewableLife(LivesLife.LifeType.Normal, this, layerIndex, lifeSortingOrder, lifeSortingLayer);
					livesList.Add(life.GetComponent<LivesLife>());
				}

				start += singleWidth;
			}
		}

		//This function rearranges all lives in the way they are supposed to be
		//if we're adding the extra life we need to create a new array and count taht in consideration
		//else, we can work with the already existing list
		private void RearrangeLives(bool addExtraLife)
		{
			int maxLives = manager.GetMaxLivesAmount();
			if (addExtraLife)
			{
				// Showing the extra life splits the width into maxLives + 1 slots, so every normal
				// life moves closer to the next. The extra life goes in the last slot.
				int totalCount = maxLives + 1;
				float fullWidth = livesContainerObj.sizeDelta.x;

				float singleWidth = fullWidth / totalCount;

				float start = -fullWidth / 2 + fullWidth / totalCount * 0.5f; //Half a life from the edge + a life = center of life

				for (int i = 0; i < totalCount; i++)
				{
					if (i == totalCount - 1)
					{
						extraLife.transform.localPosition = new Vector3(start, 0, 0);
					}
					else
					{
						livesList[i].transform.localPosition = new Vector3(start, 0, 0);
					}

					start += singleWidth;
				}
			}
			else
			{
				float fullWidth = livesContainerObj.sizeDelta.x;

				float singleWidth = fullWidth / maxLives;

				float start = -fullWidth / 2 + fullWidth / maxLives * 0.5f; //Half a life from the edge + a life = center of life
				for (int i = 0; i < maxLives; i++)
				{
					livesList[i].transform.localPosition = new Vector3(start, 0, 0);
					start += singleWidth;
				}
			}
			
		}

		//This function destroys all lives. Is used when the viw wants to switch objects
		private void DestroyLives()
		{
			if (livesList != null)
			{
				foreach (LivesLife life in livesList)
				{
					Destroy(life.gameObject);
				}
			}

			if(extraLife != null)
			{
				Destroy(extraLife.gameObject);
			}

			// Only livesList is cleared. extraLife still points to the destroyed object until
			// CreateLives assigns a new one.
			livesList.Clear();
		}
		#endregion

		#region Shows Events


		//Subscribes to the events that the manager can throw
		//This sounds a bit inconvenient, since we won't have the events catches get called, but at the same time
		//it keeps everything nice and simple and straight
		//views dont interact with the manager -> views only interact with view objects
		//the manager edits the view objects
		private void SubscribeEvents()
		{
			// Each call adds new handlers. Init runs from Start and can also be called from
			// outside, so calling it twice would make every event redraw twice.
			manager.onSetLives += SetLives;
			manager.onLivesAdded += ShowLives;
			manager.onLivesConsumed += ShowLives;
			manager.onLivesRefilled += ShowLives;

			manager.onExtraLifeAdded += ShowExtraLife;
			manager.onExtraLifeConsumed += HideExtraLife;
		}

		//Catches the event and handles accordingly by setting the lives
		//The manager keeps a track of the number of current lives, so just need to catch in the view and display it
		private void ShowLives()
		{
			int curLives = manager.GetCurrentLives();
			int maxLives = manager.GetMaxLivesAmount();

			// The manager's counts are assumed to fit within livesList. A current count above the
			// number of created lives would index past the end of the list.
			for (int i = 0; i < curLives; i++)
			{
				LivesLife currLife = livesList[i];
				currLife.SetLife(LivesLife.LifeStatus.Full);
			}

			for (int i = curLives; i < maxLives; i++)
			{
				LivesLife currLife = livesList[i];
				currLife.SetLife(LivesLife.LifeStatus.Empty);
			}
		}

		//Same deal with the extra life
		//rearrange to serve the extra life and show it
		private void ShowExtraLife()
		{
			RearrangeLives(true);
			extraLife.SetRewardedLife(true );
			

		}

		//Same thing with hiding the extra life
		private void HideExtraLife()
		{
			RearrangeLives(false);
			extraLife.SetRewardedLife(false );
		}
		#endregion

		#region Text Displaying
		//This function simply displays the message allowed from LivesManager
		//It is called every frame, so the texts are almost at all times updated
		private void DipslayText()
		{
			textObj.text = manager.MessageToDisplay();
			
		}

		//This function should be called every frame for every life to check the percentage to the next life
		//We need to do the opposite actually, we should be getting the percentage from the manager
		//and check if the manager is currently counting - can add lives otherwise
		private void DisplayFillLife()
		{
			// Runs every frame. When the filling index changes, the life that was filling before
			// is set Empty if the index went down, or Full if it went up. This keeps an icon from
			// staying half filled.
			LivesManager.FillLife life = manager.GetPercentageToNextLife();
			if (manager.CanFill())
			{
				//Only display the fill if we are not currently displaying it. After that, we should just get the newly filled life and start up his filling
				if (currFillingLife != null && livesList.Count > life.fillLifeIndex && currFillingLife != livesList[life.fillLifeIndex])
				{
					//Try to match the animatin maybe the mobile will not update fast enough?
					if (prevFillingIndex > life.fillLifeIndex)
					{
						if (currFillingLife.GetStatus() != LivesLife.LifeStatus.Empty)
						{
							currFillingLife.SetLife(LivesLife.LifeStatus.Empty);
						}
					}
					else if(prevFillingIndex < life.fillLifeIndex)
					{
						if (currFillingLife.GetStatus() != LivesLife.LifeStatus.Full)
						{
							currFillingLife.SetLife(LivesLife.LifeStatus.Full);
						}
					}
				}

				// Skips the fill when the index is outside the list, for example when every life
				// is already full.
				if (livesList.Count > life.fillLifeIndex)
				{
					currFillingLife = livesList[life.fillLifeIndex];
					currFillingLife.FillLife(life.fillLifePercentage);
					prevFillingIndex = life.fillLifeIndex;
				}
			}
			else
			{
				// When filling stops, the last filling icon is set Full, on the view that the life
				// it was filling has now been earned.
				if(currFillingLife != null)
				{
					if(currFillingLife.GetStatus() != LivesLife.LifeStatus.Full)
					{
						currFillingLife.SetLife(LivesLife.LifeStatus.Full);
					}
				}
			}
		}
		#endregion

		#region Life visibility
		//Toggles the visibility of the lives view
		public void SetVisibility()
		{
			// This toggles the view on and off. Calling it twice brings it back to how it was.
			gameObject.SetActive(!gameObject.activeSelf);
		}
		#endregion
		private void Update()
		{
			// Update waits for Init so the manager and the lives exist before they are read.
			if(!init)
			{
				return;
			}
			
			DipslayText();
			DisplayFillLife();		
		}
	}
}
