/*
 * Opens the configured webPage URL through Application.OpenURL when VisitWebSite is called.
 */
using UnityEngine;

public class GoToWebPage : MonoBehaviour
{
	[System.Serializable]
	public class StoreAdd
	{
		public bool use;
		public string platform = string.Empty;

		public StoreAdd(string storename)
		{
			platform = storename;
		}
	}

	public bool isAmazon;

	public string debugPage;
	public bool debug;
	
	protected string adLink;
	protected string adLinkImage;
	protected Texture2D tex;
	protected Vector3 originalScale;

	public string webPage = "http://www.kidgames.example/games/php/ad.php";

	/// <summary>
	/// Starts with three store entries, each with use left false.
	/// </summary>
	public StoreAdd[] stores = new StoreAdd[]{new StoreAdd("market"), new StoreAdd("market2"), new StoreAdd("market3")};

	public string Link
	{
		get
		{
			return adLink;
		}
	}

	private bool IsDebug()
	{
		// True only in a development build with a non-empty debugPage and debug ticked.
		return Debug.isDebugBuild && debugPage != string.Empty && debug;
	}

	void Start()
	{
	}

	public void VisitWebSite()
	{
		Application.OpenURL(webPage);
	}
}
