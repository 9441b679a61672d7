// Jobs 20 and 23: the pictures that the config names reach the more-games tile and the discount page.
using UnityEngine;
using Xunit;

public class ImagesTests : SceneTest
{
	[Fact]
	public void ImagesConfigPicturesShowOnTileAndSale()
	{
		SoundsAndBackdrop();
		Make("gameConfigs").AddComponent<gameConfigs>();
		GameObject tile = Make("Tile", null, false);
		tile.AddComponent<SpriteRenderer>();
		tile.AddComponent<DownloadFreeGame>();
		tile.SetActive(true);
		RandomDisc disc = Page<RandomDisc>("DiscountPage");
		disc.DisctRender1 = Make("Sale1").AddComponent<Renderer>();
		disc.DisctRender2 = Make("Sale2").AddComponent<Renderer>();
		disc.gameObject.SetActive(true);
		disc.gameObject.SetActive(true); // Awake hid it; now it opens
		EngineHost.Run(1f);
		Assert.Equal("moregame1", tile.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("sale_LS", disc.DisctRender1.material.mainTexture.name);
		Assert.Equal("sale_ManyLF", disc.DisctRender2.material.mainTexture.name);
		Assert.Empty(EngineHost.Errors);
	}
}
