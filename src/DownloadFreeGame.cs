/*
 * Puts a promo image on this object's renderer and opens its link when the object is clicked.
 * Images and links come from the shared tables in GameConfigs2015, indexed by imgIndex.
 */
using System.Collections;
using UnityEngine;

public class DownloadFreeGame : MonoBehaviour
{
	public int imgIndex;

	public bool RestrictLoadImage;

	private void Awake()
	{
		if (RestrictLoadImage)
		{
			return;
		}
		// Proceeds only when the key table and the texture cache both hold entries. If the key at
		// imgIndex has no cached texture, the key at index 0 supplies the fallback image.
		if (GameConfigs2015.allMoregamesImgData != null && GameConfigs2015.allMoregamesImgData.Length > 0 && GameConfigs2015.allMoreGameImages.Count > 0)
		{
			if (GameConfigs2015.allMoreGameImages.ContainsKey(GameConfigs2015.allMoregamesImgData[imgIndex]))
			{
				if (transform.GetComponent<Renderer>())
				{
					transform.GetComponent<Renderer>().material.mainTexture = GameConfigs2015.allMoreGameImages[GameConfigs2015.allMoregamesImgData[imgIndex]];
				}
			}
			else if (GameConfigs2015.allMoreGameImages.ContainsKey(GameConfigs2015.allMoregamesImgData[0]) && transform.GetComponent<Renderer>())
			{
				transform.GetComponent<Renderer>().material.mainTexture = GameConfigs2015.allMoreGameImages[GameConfigs2015.allMoregamesImgData[0]];
			}
		}
	}

	private void Start()
	{
	}

	private IEnumerator LoadImage()
	{
		WWW forImage = new WWW(GameConfigs2015.DownLoadFreegameImg);
		yield return forImage;
		// The downloaded texture is applied only when the request reported no error and a Renderer
		// is present.
		if (forImage != null && forImage.error == null && transform.GetComponent<Renderer>())
		{
			transform.GetComponent<Renderer>().material.mainTexture = forImage.texture;
		}
	}

	private void OnMouseDown()
	{
		// Clicks whose index has no matching link are ignored.
		if (imgIndex < GameConfigs2015.allMoregamesLinkData.Length)
		{
			Application.OpenURL(GameConfigs2015.allMoregamesLinkData[imgIndex]);
		}
	}
}
