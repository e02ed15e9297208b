/*
 * Fetches an ad description from webPage with a platform query, or from a local file in debug
 * mode. It expects two lines, an image URL and a link, and then downloads the image. The image is
 * applied to this renderer, scaled to the image's aspect ratio and faded in. After that, a touch
 * toggles toActive and passes the link to every ParentalControl under it.
 */
using UnityEngine;
using System.Collections;

public class SearchAdInfos : Touchable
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
	public GameObject toActive;

	protected string adLink;
	protected string adLinkImage;
	protected Texture2D tex;
	protected bool isActive;


	protected Vector3 originalScale;

	public string webPage = "http://www.kidgames.example/games/php/ad.php";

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
		return Debug.isDebugBuild && debugPage != string.Empty && debug;
	}



	IEnumerator DownloadAdInfo()
	{
		string platform = string.Empty;
		if(isAmazon)
		{
			platform = "amazon";
		}
		else
		{
			platform = "android";
		}
		
		// The first store with use ticked overrides the amazon or android default. For example,
		// stores[1] ticked gives ?platform=market2.
		foreach(StoreAdd store in stores)
		{
			if(store.use)
			{
				platform = store.platform;
				break;
			}
		}
		
		string url = webPage + "?platform=" + platform;
		
		if(IsDebug())
		{
			// In debug mode the query URL is replaced by a file path under Application.dataPath.
			url = "file://" + Application.dataPath + "/" + debugPage;
		}
		
		WWW www = new WWW(url);
		yield return www;
		
		string page = www.text;
		
		if(page != string.Empty)
		{
			string[] lines = page.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
			
			// Only a reply of exactly two non-empty lines is used. Any other reply leaves isActive
			// false, so touches are ignored.
			if(lines.Length == 2)
			{
				adLinkImage = lines[0];
				adLink = lines[1];
				
				if(IsDebug())
				{
					adLinkImage = "file://" + Application.dataPath + "/" + adLinkImage;
				}
				
				StartCoroutine(DownloadAdImage());
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		originalScale = transform.localScale;
		
		// Alpha 0 keeps the quad invisible until the image arrives.
		renderer.material.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
		StartCoroutine(DownloadAdInfo());
	}
	
	IEnumerator DownloadAdImage()
	{
		tex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		WWW www = new WWW(adLinkImage);
		yield return www;
		www.LoadImageIntoTexture(tex);
		tex.filterMode = FilterMode.Bilinear;
		
		// Shrinks the shorter side to keep the aspect ratio. For example, a 512x256 image halves
		// the y scale.
		if(tex.width > tex.height)
		{
			transform.localScale = new Vector3(originalScale.x, originalScale.y * tex.height / tex.width, originalScale.z);
		}
		else
		{
			transform.localScale = new Vector3(originalScale.x * tex.width / tex.height, originalScale.y, originalScale.z);
		}
		
		renderer.material.mainTexture = tex;
		
		renderer.material.color = new UnityEngine.Color(1f, 1f, 1f, 1f);

		// The ad becomes touchable only once the texture has a size.
		if(tex != null && tex.width > 0 && tex.height > 0)
		{
			isActive = true;
		}
	}

	public override void OnTouch ()
	{
		if(!isActive)
			return;
		// Passing true includes inactive children, so gates under a hidden toActive still receive
		// the link.
		foreach(ParentalControl pGate in toActive.GetComponentsInChildren<ParentalControl>(true))
			pGate.opening_Link = Link;
		toActive.SetActive(!toActive.activeInHierarchy);
	}
}
