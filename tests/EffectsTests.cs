// The scene effects, run by their own Start/OnEnable/Update under the engine stand-in.
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
	/// <summary>
	/// Counts Awake calls over all its instances in a static field, so the test can tell how many
	/// copies of a template were made; being static, it is shared across tests and is zeroed before
	/// use.
	/// </summary>
	class Counted : MonoBehaviour
	{
		public static int n;
		void Awake() { n++; }
	}

	/// <summary>
	/// Adds the component, lets the caller set its fields, then activates the object; every object
	/// passed here comes from Make(name, null, false), so the fields are already set when
	/// SetActive(true) runs.
	/// </summary>
	static T Add<T>(GameObject go, System.Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Alpha of the renderer's material colour: the fade checks expect 0 when faded out and 1 when
	/// fully shown.
	/// </summary>
	static float Alpha(GameObject go)
	{
		return go.GetComponent<Renderer>().material.color.a;
	}

	[Fact]
	public void SceneEffectsRunOnTheirOwn()
	{
		Add<RPlayer>(Make("RPlayer", null, false), r => r.PlayMusicDefault = false);
		GameObject rock = Make("Rock", null, false);
		// A 15 degree turn on z over one second with no delay: after the first step and 1.05 s the
		// angle is near 15, and after another second near 345 to 346, which is -15 wrapped into
		// 0..360.
		Add<All_LS_Animations>(rock, a => { a.isRotate = true; a.RotateZ = 15; a.Time = 1; a.Delay = 0; });
		GameObject wheel = Make("Wheel", null, false);
		Add<RotateRound>(wheel);
		GameObject belt = Make("Belt", null, false);
		belt.AddComponent<SpriteRenderer>();
		Add<ArrowPanelAnimation>(belt);
		GameObject icon = Make("Icon", null, false);
		icon.AddComponent<SpriteRenderer>();
		// Five distinct sprites so Assert.Same can tell which frame shows; after about 0.55 s the
		// icon is expected on frames[1].
		Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		Add<type4Script>(icon, t => t.type4SpirteList = frames);
		GameObject template = Make("Star");
		template.AddComponent<Counted>();
		// Zeroed after the template got its Counted component, so the count holds only the copies
		// made from it.
		Counted.n = 0;
		GameObject burst = Make("Burst", null, false);
		// The same template four times; the final count of 4 means each entry was instantiated
		// once.
		Add<EffectInstanceSpinwheel>(burst, e => e.Effects = new[] { template, template, template, template });
		GameObject panel = Make("Boosters");
		Add<BosterPannelMove>(Make("Right_Arrow", null, false), m => m.AllBoosterPannel = panel);
		// One frame first so every component has started before the click and the timed runs.
		EngineHost.Step();
		EngineHost.Click(GameObject.Find("Right_Arrow"));
		EngineHost.Run(0.55f);
		Assert.NotEqual(0f, wheel.transform.localEulerAngles.z);
		Assert.True(belt.GetComponent<Renderer>().material.mainTextureOffset.x > 0.5f);
		Assert.Same(frames[1], icon.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(-17.4f, panel.transform.localPosition.x, 3);
		EngineHost.Run(0.5f);
		Assert.InRange(rock.transform.localEulerAngles.z, 14f, 15f);
		EngineHost.Run(1f);
		Assert.Equal(4, Counted.n);
		Assert.InRange(rock.transform.localEulerAngles.z, 345f, 346f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RopeSwingsThroughItsNamedCompletions()
	{
		GameObject jar = Make("Jar", null, false);
		// Each leg of the swing lasts a second; at about 1.06, 2.11 and 3.16 s z is near 280 (-80
		// wrapped), then 80, then 280 again, so the jar swings from side to side.
		Add<RopeJarAnimScript>(jar, r => { r.axis = "z"; r.time = 1; });
		EngineHost.Run(1.06f);
		Assert.InRange(jar.transform.localEulerAngles.z, 279f, 281f);
		EngineHost.Run(1.05f);
		Assert.InRange(jar.transform.localEulerAngles.z, 79f, 81f);
		EngineHost.Run(1.05f);
		Assert.InRange(jar.transform.localEulerAngles.z, 279f, 281f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LightFadeLoopsUntilStopped()
	{
		GameObject glow = Make("Glow", null, false);
		glow.AddComponent<SpriteRenderer>();
		Add<LightEffect>(glow);
		GameObject blink = Make("Blink", null, false);
		blink.AddComponent<SpriteRenderer>();
		LightsEffect le = Add<LightsEffect>(blink);
		// At 1.6 s the glow has faded to alpha 0, and by 3.15 s it is back at 1, so the fade
		// loops.
		EngineHost.Run(1.6f);
		Assert.Equal(0f, Alpha(glow), 2);
		EngineHost.Run(1.55f);
		Assert.Equal(1f, Alpha(glow), 2);
		Assert.True(blink.activeSelf);
		// Within 0.1 s of stopeffect the blinking object is hidden and its alpha is 0.
		le.stopeffect();
		EngineHost.Run(0.1f);
		Assert.False(blink.activeSelf);
		Assert.Equal(0f, Alpha(blink), 2);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FlipChainKeepsFlipping()
	{
		GameObject card = Make("Card", null, false);
		Add<type2script>(card);
		// Scale y is 0 at 0.55 s, 1 at 1.15 s and 0 again at 1.75 s: each flip starts the next.
		EngineHost.Run(0.55f);
		Assert.Equal(0f, card.transform.localScale.y, 2);
		EngineHost.Run(0.6f);
		Assert.Equal(1f, card.transform.localScale.y, 2);
		EngineHost.Run(0.6f);
		Assert.Equal(0f, card.transform.localScale.y, 2);
	}

	[Fact]
	public void PoolReusesDespawnedCopies()
	{
		GameObject prefab = Make("Sparkle");
		ParticleSystem ps = prefab.AddComponent<ParticleSystem>();
		GameObject poolGo = Make("Particles", null, false);
		// The pool's name must match the tester's particlesPoolName.
		Add<SpawnPool>(poolGo, p => p.poolName = "FX");
		Add<ParticleWaitTest>(Make("Tester", null, false), t => { t.particlesPoolName = "FX"; t.particleSystemPrefab = ps; });
		// Three copies sit under the pool after 2.3 s and a fourth by 2.6 s, all active.
		EngineHost.Run(2.3f);
		Assert.Equal(3, poolGo.transform.childCount);
		EngineHost.Run(0.3f);
		Assert.Equal(4, poolGo.transform.childCount);
		foreach (Transform t in poolGo.transform)
			Assert.True(t.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LifeSpanDestroysItselfAtComplete()
	{
		GameObject fx = Make("Effect", null, false);
		Animator anim = fx.AddComponent<Animator>();
		Add<SR_LifeSpan>(fx);
		EngineHost.Run(0.5f);
		Assert.True(anim.GetBool("StartEffect"));
		// Unity objects convert to false once destroyed, which is what Assert.True(fx) and
		// Assert.False(fx) check.
		Assert.True(fx);
		anim.StateName = "Complete";
		// Destroy in Unity takes effect at the end of the frame; the test allows two frames before
		// checking.
		EngineHost.Step();
		EngineHost.Step();
		Assert.False(fx);
	}

	[Fact]
	public void PressFeedbackReturnsToRestScale()
	{
		Add<RPlayer>(Make("RPlayer", null, false), r => r.PlayMusicDefault = false);
		GameObject btn = Make("Btn", null, false);
		// This rest scale must come back exactly after the second press and 1.2 s.
		btn.transform.localScale = new Vector3(2, 2, 1);
		btn.AddComponent<JellyScaleLoop>();
		Add<mouseDownEffect>(btn);
		EngineHost.Step();
		EngineHost.Click(btn);
		EngineHost.Run(0.3f);
		Assert.NotEqual(2f, btn.transform.localScale.x);
		EngineHost.Click(btn);
		EngineHost.Run(1.2f);
		Assert.Equal(new Vector3(2, 2, 1), btn.transform.localScale);
		Assert.Empty(EngineHost.Errors);
	}
}
