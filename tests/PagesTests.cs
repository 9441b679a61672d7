// Settings after About, the map's target page after a level, the loading spinner, the coins label.
using UnityEngine;
using Xunit;

/// <summary>
/// Uses the shared settings scene helpers for the map, buttons and settings page.
/// </summary>
public class PagesSettingsTests : SettingsScene
{
	[Fact]
	public void SettingsOpenWithOnePressAfterAbout()
	{
		Map();
		GameObject open = Btn("Setting_Btn");
		Click(open);
		Click(Btn("About_Btn"), 1f);
		Click(Btn("About_Close"), 1f);
		// After About is opened and closed, a single press of the settings button must open the
		// page again.
		Click(open);
		Assert.True(sp.gameObject.activeSelf && sp.SettingPage.activeSelf && SettingPageAnim.isShowing);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpinnerGoesWhenTheLoadedSceneIsIn()
	{
		Common();
		GameObject a = Make("AsyncLoader", null, false);
		AsyncLevelLoadingAnim anim = a.AddComponent<AsyncLevelLoadingAnim>();
		anim.wheel = Make("wheel", a.transform);
		a.SetActive(true);
		// The wheel shows as soon as the close button starts the map loading, and it is hidden
		// once LevelSelection is in.
		EngineHost.Click(Btn("LF_Close"));
		Assert.True(anim.wheel.activeSelf);
		EngineHost.Run(0.5f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.False(anim.wheel.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}

public class PagesMapTests : MapScene
{
	[Fact]
	public void TargetCloseAfterALevelClosesThePage()
	{
		// The map scene is rebuilt on every load except InGame, which gets only sounds and the
		// backdrop.
		EngineHost.SceneBuilder = n => { if (n == "InGame") SoundsAndBackdrop(); else Build(6, 4, 3); };
		EngineHost.LoadScene("LevelSelection");
		Exit();
		Click(Button(2).gameObject, 0.5f);
		Click(GameObject.Find("TR_Play"), 1f);
		// After playing level 2 and going back to the map, the target page must still open and
		// close without loading another scene.
		Click(Btn("LF_Close"), 1f);
		Click(Button(2).gameObject, 0.5f);
		Assert.True(page.activeSelf);
		Click(GameObject.Find("TR_Close"), 1f);
		Assert.False(page.activeSelf);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CoinsLabelShowsTheCoinsWhenMapOrLevelOpens()
	{
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 120);
		// The listener is made before the scenes load, and every loaded scene gets a totalcoins
		// label that must show the stored 120.
		Make("Listener").AddComponent<ListenerClass>();
		EngineHost.SceneBuilder = n => Label("totalcoins");
		foreach (string scene in new[] { "LevelSelection", "InGame" })
		{
			EngineHost.LoadScene(scene);
			Assert.Equal("120", Text(GameObject.Find("totalcoins")));
		}
	}
}
