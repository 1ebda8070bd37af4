/*
 * Shows cross-promotion interstitials from two Yosh tables (queue slots per POP and promotion
 * properties) and a disk cache of PNG images. ShowInterstitial moves the POP's rotation to its
 * next slot, finds that slot's properties and the cached image for the current orientation, then
 * puts the image on a canvas loaded from Resources. The rotation position and last-updated stamp
 * per POP persist in CockpitPrefs. Cached images are files named Name_Title_Orientation.png,
 * parsed by CrossPromotionCached and gathered by CrossPromotionCachedList. Each failure path in
 * ShowInterstitial sends a not-shown event followed by a dismissed event.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
using QUADETRA.QUADETRAYosh;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAAssetsManager;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA {
	namespace QUADETRACockpit {
		public class CrossPromotion : SyncObject<CrossPromotion>, IAdsProvider
	{
		private const string ORIENTATION_VERTICAL			= "vertical";
		private const string ORIENTATION_HORIZONTAL		 	= "horizontal";

		private const string CP_VERTICAL_CANVAS			 	= "CP Canvas V";
		private const string CP_HORIZONTAL_CANVAS		 	= "CP Canvas H";

		private const string CP_CANVAS_IMAGE			 	= "CP Image";

		private Yosh yosh;

		private List<CrossPromotionQueueElement> cpQueuesElements;
		private List<CrossPromotionProperties> cpProperties;
		private CrossPromotionCachedList cpCachedList;

		private string cpCanvasName;
		private GameObject cpCanvas;
		private GameObject cpCanvasImage;

		private bool adIsShowing;
		private CrossPromotionProperties currentCPProperties;
		private POPs currentPOP;
		private string currentDisplayName;

		public CrossPromotion()
		{
		}

		protected override void Init()
		{
			base.Init();

			// Matches the three StepFinished calls in AcquireData: one per table callback and one
			// for the disk cache.
			stepsToInitialize = 3;

			yosh = Yosh.Instance;

			adIsShowing = false;
		}

		protected override void AcquireData()
		{
			// The table callbacks may finish in either order; each only stores its list and counts
			// one step.
			yosh.SelectTable<CrossPromotionQueueElement>((List<CrossPromotionQueueElement> cpQueuesElements) => {
				this.cpQueuesElements = cpQueuesElements; 
				StepFinished();
			});

			yosh.SelectTable<CrossPromotionProperties>((List<CrossPromotionProperties> cpProperties) => { 
				this.cpProperties = cpProperties; 
				StepFinished();
			});

			// Loading the cache runs synchronously, so its step is counted right away.
			cpCachedList = new CrossPromotionCachedList().InitFromCache();

			StepFinished();
		}

		public void ShowInterstitial(POPs pop) 
		{
			Register(() => {
				// If there are not element for the current POP at queue, do nothing
				if(!HasInterstitial(pop))
				{
					FailedToShowCP(pop);
					return;
				}

				// InitFromCache clears and refills this same instance, so an empty list is rebuilt
				// in place.
				if(cpCachedList.Count <= 0)
				{
					cpCachedList = cpCachedList.InitFromCache();
				}

				InitPerOrientation();

				// The slot is advanced and saved before any lookup, so a failed lookup still moves
				// the rotation on.
				int locationInQueue = NextLocationInQueue(pop);
				CrossPromotionQueueElement cpQueueElement = cpQueuesElements.Where(
					(CrossPromotionQueueElement queueItem) => { 
						// Queue rows hold the POP as its enum name, so matching compares against
						// Enum.GetName.
						return (queueItem.POPName == Enum.GetName(typeof(POPs), pop)) && (queueItem.LocationInQueue == locationInQueue); 
					}).FirstOrDefault();

				if(cpQueueElement == null)
				{
					Logger.e(Logger.Type.Cockpit, "Unable to get next cross promotion in queue");
					FailedToShowCP(pop);
					return;
				}

				CrossPromotionProperties properties = cpProperties.Where(x => { return (x.Id == cpQueueElement.CrossPromotionId); }).FirstOrDefault();

				if(properties == null)
				{
					Logger.e(Logger.Type.Cockpit, "Unable to get matching cross promotion properties");
					FailedToShowCP(pop);
					return;
				}

				// Only the vertical orientation picks the vertical image; any other value picks
				// the horizontal one, as InitPerOrientation does for the canvas.
				string dislayName = (Utils.ScreenOrientation == ORIENTATION_VERTICAL) ?
					properties.AdVerticalName :
					properties.AdHorizontalName;

				// A miss rebuilds the list from disk once, so an image downloaded again is found.
				CrossPromotionCached cpCached = cpCachedList.FindByDisplayName(dislayName) ?? cpCachedList.InitFromCache().FindByDisplayName(dislayName);

				if(cpCached == null)
				{
					Logger.e(Logger.Type.Cockpit, "Unable to find cross promotion cached by display name");
					Logger.e(Logger.Type.Cockpit, "Flag raised - Need to redownload image");
					NeedToRedownloadImage(pop);
					FailedToShowCP(pop);
					return;
				}

				currentCPProperties = properties;
				currentPOP = pop;
				currentDisplayName = cpCached.DisplayName;

				EventerBus.Instance.FireEventer(new InterstitialWillShowEventer { type = InterstitialType.CrossPromotion, pop = currentPOP, promotionIdentifier = currentDisplayName, interstitialShown = true});

				InitCanvas();
				LoadCP(cpCached.Texture);
			});
		}

		/// <summary>
		/// Lowers the POP's stored last-updated value by one, e.g. 1000 becomes 999; this is the
		/// flag the caller's log line reports.
		/// </summary>
		private void NeedToRedownloadImage(POPs pop)
		{
			long cpLastUpdated = CockpitPrefs.GetCrossPromotionLastUpdated(pop);
			CockpitPrefs.SetCrossPromotionLastUpdated(pop, cpLastUpdated - 1);
		}

		private void FailedToShowCP(POPs pop)
		{
			// Two events are sent so listeners waiting for a dismissal are not left waiting when
			// nothing was shown.
			adIsShowing = false;

			EventerBus.Instance.FireEventer(new InterstitialWillShowEventer { interstitialShown = false, pop = pop, promotionIdentifier = "none", type = InterstitialType.None });
			EventerBus.Instance.FireEventer(new InterstitialDismissedEventer { type = InterstitialType.None, pop = pop, promotionIdentifier = "none" });
		}

		public bool HasInterstitial(POPs pop)
		{
			// Offline, no interstitial is offered even when the queue is loaded.
			if(!Utils.IsOnline)
			{
				return false;
			}

			// The list is still null until its table callback has run.
			if(cpQueuesElements == null || (cpQueuesElements.Count == 0))
			{
				return false;
			}

			List<CrossPromotionQueueElement> cpQueueElementsForPOP = cpQueuesElements.Where(
				(CrossPromotionQueueElement queueItem) => { 
					return queueItem.POPName == Enum.GetName(typeof(POPs), pop); 
				}).ToList();

			if(cpQueueElementsForPOP == null || (cpQueueElementsForPOP.Count == 0))
			{
				return false;
			}

			return true;
		}

		public bool AdIsShowing()
		{
			return adIsShowing;
		}

		/// <summary>
		/// Wraps to 1 after the highest slot: with slots up to 3, a stored 3 gives 1 and a stored 1
		/// gives 2. A stored 5 after the queue shrank to 3 also gives 1.
		/// </summary>
		private int NextLocationInQueue(POPs pop)
		{
			int lastLocationInQueue = CockpitPrefs.GetCrossPromotionLastLocationInQueue(pop);
			int locationInQueue = (lastLocationInQueue < ElementsInQueue(pop)) ? lastLocationInQueue + 1 : 1;
			CockpitPrefs.SetCrossPromotionLastLocationInQueue(pop, locationInQueue);
			return locationInQueue;
		}

		private int ElementsInQueue(POPs pop)
		{
			List<CrossPromotionQueueElement> cpQueueElementsForPOP = cpQueuesElements.Where(x => { return (x.POPName == Enum.GetName(typeof(POPs), pop)); }).ToList();

			if(cpQueueElementsForPOP == null || (cpQueueElementsForPOP.Count == 0))
			{
				return 0;
			}

			// Uses the highest location rather than the count, so with locations 1 and 3 the
			// rotation reaches 2, which matches no row and takes the failure path.
			return cpQueueElementsForPOP.Max(x => { return x.LocationInQueue; });
		}

		private void InitPerOrientation()
		{
			if(Utils.ScreenOrientation == ORIENTATION_VERTICAL)
			{
				cpCanvasName = CP_VERTICAL_CANVAS;
			}
			else
			{
				cpCanvasName = CP_HORIZONTAL_CANVAS;
			}
		}

		private void InitCanvas()
		{
			// OnCanceled removes its own handler and Close removes OnClicked, so a canceled show
			// leaves neither subscribed.
			CPCanvas.OnClicked += OnClicked;
			CPCanvas.OnCanceled += OnCanceled;

			cpCanvas = UnityEngine.Object.Instantiate(Resources.Load(cpCanvasName) as GameObject);
			// The image child is found by name inside the instantiated prefab.
			cpCanvasImage = cpCanvas.transform.Find(CP_CANVAS_IMAGE).gameObject;

			// Set only once the canvas exists; a null texture in LoadCP still leaves the canvas
			// showing with no sprite.
			adIsShowing = true;
		}

		private void LoadDefaultCP()
		{

		}

		private void LoadCP(Texture2D cpTexture)
		{
			if(cpTexture == null)
			{
				return;
			}

			Sprite cpSprite = ConvertTextureToSprite(cpTexture);
			if(cpSprite == null)
			{
				return;
			}
				
			cpCanvasImage.GetComponent<UnityEngine.UI.Image>().sprite = cpSprite;
		}

		private Sprite ConvertTextureToSprite(Texture2D texture)
		{
			if(texture == null)
			{
				return null;
			}

			// The sprite covers the whole texture with a centered pivot.
			Rect rect = new Rect(0f, 0f, texture.width, texture.height);
			Vector2 pivot = new Vector2(0.5f, 0.5f);
			return Sprite.Create(texture, rect, pivot);
		}

		private void OnClicked()
		{
			// A click opens the store page and reports it but leaves the canvas open; only cancel
			// closes it.
			ClickAction();
			EventerBus.Instance.FireEventer(new InterstitialClickedEventer { type = InterstitialType.CrossPromotion, pop = currentPOP, promotionIdentifier = currentDisplayName});
		}

		private void OnCanceled()
		{
			CPCanvas.OnCanceled -= OnCanceled;
			EventerBus.Instance.FireEventer(new InterstitialDismissedEventer { type = InterstitialType.CrossPromotion, pop = currentPOP, promotionIdentifier = currentDisplayName });

			adIsShowing = false;
			Close();
		}

		private void ClickAction()
		{
			// The promotion's AppId is appended as the store page's id parameter.
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + currentCPProperties.AppId);
		}

		private void Close()
		{
			CPCanvas.OnClicked -= OnClicked;

			// The texture was decoded for this show alone and is kept from unloading, so it goes
			// with the canvas.
			Sprite cpSprite = cpCanvasImage.GetComponent<UnityEngine.UI.Image>().sprite;
			if(cpSprite != null)
			{
				UnityEngine.Object.Destroy(cpSprite.texture);
			}
			GameObject.Destroy(cpCanvas);
		}
	}

	public class CrossPromotionCached
	{
		/// <summary>
		/// Static and computed once, so every cache read, write and scan uses this folder.
		/// </summary>
		public static string CrossPromotionCachePath = Application.persistentDataPath + "/CP/";
		public const string CP_CACHED_FILE_EXTENSION = ".png";

		public string DisplayName { get; private set; }
		public string Name { get; private set; }
		public string Title { get; private set; }
		public string Orientation { get; private set; }
		public string Path { get; private set; } 
		public bool Legit { get; private set; }
		/// <summary>
		/// Each get reads and decodes the file again into a new Texture2D; the caller owns it and
		/// must destroy it, as Close does.
		/// </summary>
		public Texture2D Texture {
			get {
				if(!Legit)
				{
					return null;
				}

				return GetTextureFromCache(DisplayName);
			}
		}

		/// <summary>
		/// Tries the argument as a file path first, e.g. ".../CP/Game_Sale_v.png", then as a bare
		/// display name, e.g. "Game_Sale_v", which must also exist on disk.
		/// </summary>
		public CrossPromotionCached(string pathOrDisplayName)
		{
			Legit = false;

			if(ConstructFromPath(pathOrDisplayName))
			{
				Legit = true;
				return;
			}

			if(ConstructFromDisplayName(pathOrDisplayName))
			{
				Legit = true;
				return;
			}
		}

		/// <summary>
		/// Legit becomes true only after the name parses and the PNG is written to the cache.
		/// </summary>
		public CrossPromotionCached(Texture2D texture, string displayName)
		{
			Legit = false;

			if(texture == null || string.IsNullOrEmpty(displayName))
			{
				return;
			}

			DisplayName = displayName;

			if(!InitFromDisplayName(DisplayName))
			{
				return;
			}

			Path = SaveTextureToCache(texture, DisplayName);

			if(string.IsNullOrEmpty(Path))
			{
				return;
			}

			Legit = true;
		}

		private bool ConstructFromPath(string path)
		{	
			if(string.IsNullOrEmpty(path))
			{
				return false;
			}

			// The extension check ignores case, but reads build the path with lowercase ".png".
			if(System.IO.Path.GetExtension(path).ToLower() != CP_CACHED_FILE_EXTENSION)
			{
				return false;
			}

			Path = path;
			DisplayName = System.IO.Path.GetFileNameWithoutExtension(path);

			// A path needs no file on disk to be accepted; only its name must parse.
			if(!InitFromDisplayName(DisplayName))
			{
				return false;
			}

			return true;
		}

		private bool ConstructFromDisplayName(string displayName)
		{
			if(string.IsNullOrEmpty(displayName))
			{
				return false;
			}

			DisplayName = displayName;

			if(!InitFromDisplayName(DisplayName))
			{
				return false;
			}

			Path = PathFromDisplayName(displayName);

			if(!File.Exists(Path))
			{
				return false;
			}

			return true;
		}

		private string PathFromDisplayName(string displayName)
		{
			string path = string.Empty;

			if(!string.IsNullOrEmpty(displayName))
			{
				path = CrossPromotionCachePath + displayName + CP_CACHED_FILE_EXTENSION;
			}

			return path;
		}

		/// <summary>
		/// "Game_Sale_V" gives Name "Game", Title "Sale", Orientation "v". "Game_Sale" fails on
		/// count and "Game_Sale_x" on orientation, though Name and Title are already set by then.
		/// </summary>
		private bool InitFromDisplayName(string displayName)
		{
			string[] items = displayName.Split('_');

			if(items.Length != 3)
			{
				return false;
			}

			Name = items[0];
			Title = items[1];
			Orientation = items[2].ToLower();

			if(Orientation.Length != 1 || (Orientation != "v" && Orientation != "h"))
			{
				return false;
			}

			return true;
		}

		private Texture2D GetTextureFromCache(string cpDisplayName)
		{	
			if( string.IsNullOrEmpty(cpDisplayName) )
			{
				return null;
			}

			Texture2D tex = null;
			byte[] fileData;

			string cpCachePath = CrossPromotionCachePath + cpDisplayName + CP_CACHED_FILE_EXTENSION;

			if (File.Exists(cpCachePath))     
			{
				fileData = File.ReadAllBytes(cpCachePath);
				// The 2x2 size is replaced by LoadImage with the PNG's own size; the flags keep
				// unused-asset unloading from freeing it mid-show.
				tex = new Texture2D(2, 2, TextureFormat.BGRA32, false);
				tex.hideFlags = HideFlags.DontUnloadUnusedAsset | HideFlags.DontSave;
				tex.LoadImage(fileData);
			}

			return tex;
		}

		private string SaveTextureToCache(Texture2D texture, string cpDisplayName)
		{
			if( string.IsNullOrEmpty(cpDisplayName) )
			{
				return null;
			}

			// Creating an existing folder does nothing, so this needs no prior check.
			Directory.CreateDirectory(CrossPromotionCachePath);

			byte[] pngBytes = texture.EncodeToPNG();
			string cpCachePath = CrossPromotionCachePath + cpDisplayName + CP_CACHED_FILE_EXTENSION;
			File.WriteAllBytes(cpCachePath, pngBytes);

			return cpCachePath;
		}

		public override String ToString()
		{
			return string.Format("[CrossPromotionCached: DisplayName={0}, Name={1}, Title={2}, Orientation={3}, Path={4}, Legit={5}]", DisplayName, Name, Title, Orientation, Path, Legit);
		}
	}

	public class CrossPromotionCachedList : List<CrossPromotionCached>
	{
		public CrossPromotionCachedList()
		{
		}

		/// <summary>
		/// Returns this for chaining; files whose names do not parse are skipped.
		/// </summary>
		public CrossPromotionCachedList InitFromCache()
		{
			Clear();

			CreateCPCachePathIfDoesNotExist();

			string[] filePaths = Directory.GetFiles(CrossPromotionCached.CrossPromotionCachePath);

			foreach(string filePath in filePaths)
			{
				CrossPromotionCached crossPromotionCached = new CrossPromotionCached(filePath);

				if(crossPromotionCached.Legit)
				{
					Add(crossPromotionCached);
				}
			}

			return this;
		}

		public bool Contains(string filename)
		{
			CreateCPCachePathIfDoesNotExist();

			// Only the file name is kept and placed in the cache folder, so any directory in the
			// argument is ignored.
			string fullPath = CrossPromotionCached.CrossPromotionCachePath + Path.GetFileName(filename);

			// The file need not exist; a match is decided by display name against entries already
			// in the list.
			CrossPromotionCached other = new CrossPromotionCached(fullPath);
			if(!other.Legit)
			{
				return false;
			}

			foreach(CrossPromotionCached cpCached in this)
			{
				if(cpCached.DisplayName == other.DisplayName)
				{
					return true;
				}
			}

			return false;
		}

		public CrossPromotionCached FindByDisplayName(string displayName)
		{
			// Returns the first entry with that name, or null when none matches.
			return this.Where(x => { return (x.DisplayName == displayName); }).FirstOrDefault();
		}

		public bool IsEmpty()
		{
			return Count == 0;
		}

		private void CreateCPCachePathIfDoesNotExist()
		{
			string path = CrossPromotionCached.CrossPromotionCachePath;

			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}
	}
	}
}
