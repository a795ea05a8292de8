/*
 * xUnit tests for meta features: Play Games sign-in and reporting, Facebook sharing, studio links,
 * the rating prompt, player saving and transitions, scene navigation, pause, pooling, hit and
 * slash effects, a cooldown fill and show/hide helpers. Social, Rating and Nav build the
 * components under test; results are read from the engine host's log and opened URLs,
 * Social.Active, the Play Games instance's kept achievements and scores, FB state and the loaded
 * level name.
 */
using System.Collections.Generic;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MetaTests : EngineTest
{
	/// <summary>
	/// The analytics manager sits on the same object; autoInit decides whether sign-in happens at
	/// start or waits for Init.
	/// </summary>
	static SocialManager Social(bool autoInit = false)
	{
		GameObject go = Make("social");
		SocialManager sm = go.AddComponent<SocialManager>();
		sm.analyticsManager = go.AddComponent<AnalyticsManager>();
		sm.autoInit = autoInit;
		return sm;
	}

	[Fact]
	public void PlayGamesSignsInReportsAndSignsOut()
	{
		SocialManager sm = Social(true);
		EventHelper eh = Add<EventHelper>("events", sm.transform);
		eh.socialManager = sm;
		eh.trackNewGame = true;
		sm.gameObject.SetActive(true);
		Run(0.1f);
		PlayGamesPlatform p = PlayGamesPlatform.Instance;
		Assert.Same(p, UnityEngine.Social.Active);
		Assert.True(p.user.authenticated);

		bool ok = false;
		sm.UnlockAchievement("a");
		sm.UnlockAchievement("b", s => ok = s);
		// Unlocks record 100; the increment of 2.9 is expected as 2.0, so the amount is cut to
		// whole steps; unlocks also log an analytics line.
		sm.IncrementAchievement("c", 2.9f, null);
		sm.SubmitScore("lb", 120);
		Assert.True(ok);
		Assert.Equal(new[] { 100.0, 100.0, 2.0 }, new[] { p.achievements["a"], p.achievements["b"], p.achievements["c"] });
		Assert.Equal(120, p.scores["lb"]);
		Assert.Contains("Analytics: achievement a", EngineHost.log);

		// EventHelper with trackNewGame reports the placeholder achievement between 1.9 s and 2.2
		// s after start, not before.
		Run(1.8f);
		Assert.False(p.achievements.ContainsKey("ACHIEVEMENT_ID_PLACEHOLDER"));
		Run(0.3f);
		Assert.Equal(100.0, p.achievements["ACHIEVEMENT_ID_PLACEHOLDER"]);

		// After Logout the user stays signed out and "d" is never recorded.
		sm.Logout();
		sm.UnlockAchievement("d");
		Assert.False(p.user.authenticated);
		Assert.False(p.achievements.ContainsKey("d"));
	}

	[Fact]
	public void SignedOutCallsSignInFirstOrAreDropped()
	{
		SocialManager sm = Social();
		sm.gameObject.SetActive(true);
		Run(0.1f);
		Assert.IsNotType<PlayGamesPlatform>(UnityEngine.Social.Active);
		sm.Init();
		PlayGamesPlatform p = PlayGamesPlatform.Instance;
		Assert.Same(p, UnityEngine.Social.Active);

		sm.Logout();
		bool called = false;
		// Signed out, an increment is dropped with no callback, while an unlock or a score submit
		// signs in first and then goes through.
		sm.IncrementAchievement("c", 1f, s => called = true);
		Assert.False(called || p.achievements.ContainsKey("c"));
		sm.UnlockAchievement("b", s => called = s);
		Assert.True(called && p.user.authenticated);
		sm.Logout();
		sm.SubmitScore("lb", 5);
		Assert.Equal(5, p.scores["lb"]);
		Assert.True(p.user.authenticated);
	}

	[Fact]
	public void FacebookLogsInThenSharesTheLevelDamage()
	{
		// The act in the shared text comes from the loaded level "1-3" and the damage from
		// GameManager's total, 345.
		Application.LoadLevel("1-3");
		SocialManager sm = Social();
		Add<GameManager>("gm", sm.transform).TotalDamageInLevel = 345;
		SocialHelper share = Add<SocialHelper>("share", sm.transform);
		sm.gameObject.SetActive(true);
		Run(0.1f);
		Assert.False(FB.IsLoggedIn);

		// PostToFB logs in first with three permissions, then posts, logging a success response
		// and an analytics event.
		share.PostToFB();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new[] { "public_profile", "email", "user_friends" }, AccessToken.CurrentAccessToken.Permissions);
		Assert.Contains(EngineHost.log, l => l.StartsWith("Success Response") && l.Contains("dished out 345 total damage in Act 1-3"));
		Assert.Contains("Analytics: Social/FBShare/Success", EngineHost.log);
	}

	[Fact]
	public void StudioPagesOpen()
	{
		SocialManager sm = Social();
		sm.gameObject.SetActive(true);
		sm.VisitTwitterPage();
		sm.VisitFacebookPage();
		Assert.Equal(new[] { "https://twitter.com/examplestudio", "https://www.facebook.com/example-studio/" }, EngineHost.openedURLs);
		Assert.Contains("Analytics: Social/Visit Twitter/Follow?", EngineHost.log);
		Assert.Contains("Analytics: Social/Visit Facebook/Like?", EngineHost.log);
	}

	// A level's rating helper, after the given number of ShowRatingDialog calls.
	static RatingHelper Rating(int plays)
	{
		GameObject go = Make("rate");
		RatingHelper r = go.AddComponent<RatingHelper>();
		r.bgOverlay = Make("bg", go.transform);
		r.dialogueContainer = Make("box", go.transform);
		r.imgAvatar = Make("avatar", go.transform);
		r.dialogOverlayGradient = Add<Image>("gradient", go.transform);
		go.SetActive(true);
		Run(0.1f);
		// Each call makes a new helper, but the play count carries across helpers, so Rating(4)
		// then Rating(1) is the fifth play.
		for (int i = 0; i < plays; i++)
			r.ShowRatingDialog(null);
		return r;
	}

	[Fact]
	public void RatingPromptAfterFivePlays()
	{
		// Four plays show nothing and the fifth shows overlay, box and avatar; remindMeLater hides
		// it and restarts the count, so it shows again on the next fifth play.
		Assert.False(Rating(4).bgOverlay.activeSelf);
		RatingHelper r = Rating(1);
		Assert.True(r.bgOverlay.activeSelf && r.dialogueContainer.activeSelf && r.imgAvatar.activeSelf);

		r.remindMeLater();
		Assert.False(r.gameObject.activeSelf);
		Assert.False(Rating(4).bgOverlay.activeSelf);
		r = Rating(1);
		Assert.True(r.bgOverlay.activeSelf);
		r.remindMeLater();
		r.bgOverlay.SetActive(false);
		r.ShowRatingDialog(null);
		Assert.False(r.bgOverlay.activeSelf);
		r = Rating(4);
		Assert.True(r.bgOverlay.activeSelf);

		// After rating, the Android link opens, the helper hides and the dialog never shows again;
		// on iPhone the iOS link is used instead.
		r.onRateUsPressed();
		Assert.Equal(new[] { r.ANDROID_LINK }, EngineHost.openedURLs);
		Assert.False(r.gameObject.activeSelf);
		r.bgOverlay.SetActive(false);
		r.ShowRatingDialog(null);
		Assert.False(r.bgOverlay.activeSelf);
		Assert.False(Rating(1).bgOverlay.activeSelf);
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		r.onRateUsPressed();
		Assert.Equal(new[] { r.ANDROID_LINK, r.IOS_LINK }, EngineHost.openedURLs);
	}

	[Fact]
	public void PlayerSavesWhenDirtyAndPlaysTheTransition()
	{
		DSNotificationManager n = new GameObject("notif").AddComponent<DSNotificationManager>();
		PlayerManager pm = new GameObject("pm").AddComponent<PlayerManager>();
		GameObject fade = Make("fade");
		pm.gameObject.AddComponent<UIPlayTween>().tweenTarget = fade;
		pm.playerData = new PlayerModel { energy = 3 };
		Run(0.1f);

		// Not dirty, nothing is saved; once saved the flag clears, so the later energy 7 is not
		// written and both the save and the notification manager keep 3.
		pm.SavePlayerData();
		Assert.Null(SavedPlayer());
		pm.isPlayerDataDirty = true;
		pm.SavePlayerData();
		pm.playerData.energy = 7;
		pm.SavePlayerData();
		Assert.Equal(3, SavedPlayer().energy);
		Assert.Equal(3, n.currentEnergy);
		Assert.False(pm.isPlayerDataDirty);

		// The first transition shows the fade at once; a call right after shows it only within 0.6
		// s, and a call after that shows it at once again.
		pm.PlayTransition();
		Assert.True(fade.activeSelf);
		fade.SetActive(false);
		pm.PlayTransition();
		Assert.False(fade.activeSelf);
		Run(0.6f);
		Assert.True(fade.activeSelf);
		fade.SetActive(false);
		pm.PlayTransition();
		Assert.True(fade.activeSelf);
	}

	static NavigationManager Nav(GameObject fade)
	{
		GameObject go = Make("nav");
		go.AddComponent<TransitionManager>().transitionOverlay = fade;
		go.SetActive(true);
		return go.AddComponent<NavigationManager>();
	}

	[Fact]
	public void NavigationLoadsTheNextLevels()
	{
		GameObject go = Make("splash");
		NavSplashController nav = go.AddComponent<NavSplashController>();
		nav.UIImageSplash = Make("image", go.transform);
		TweenAlpha fadeOut = nav.UIImageSplash.AddComponent<TweenAlpha>();
		fadeOut.from = 0f;
		nav.FSplashDelayLoad = 2f;
		nav.SNextLevelToLoad = "Main Menu";
		go.SetActive(true);
		// The splash image is shown at 1.3 s with alpha 1; by 5.8 s the value is back at its from
		// value 0, and Main Menu loads only in the next 0.5 s.
		Run(1.3f);
		Assert.True(nav.UIImageSplash.activeSelf);
		Assert.Equal(1f, fadeOut.value);
		Run(4.5f);
		Assert.Equal(0f, fadeOut.value);
		Assert.Equal("", Application.loadedLevelName);
		Run(0.5f);
		Assert.Equal("Main Menu", Application.loadedLevelName);

		new GameObject("new").AddComponent<UINewGame>().OnNewGame();
		Run(0.1f);
		Assert.Equal("worldmap", Application.loadedLevelName);

		GameObject fade = Make("fade");
		// Returning to the main menu shows the fade at once and loads within 0.6 s; level select
		// waits likewise even with no overlay.
		Nav(fade).ReturnToMain();
		Assert.True(fade.activeSelf);
		Assert.Equal("worldmap", Application.loadedLevelName);
		Run(0.6f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Nav(null).returnToLevelSelect();
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Run(0.6f);
		Assert.Equal("Level Select", Application.loadedLevelName);
	}

	[Fact]
	public void PauseAndResume()
	{
		GameObject go = Make("game");
		GameManager gm = go.AddComponent<GameManager>();
		UIPauseClick pause = Add<UIPauseClick>("pause", go.transform);
		go.SetActive(true);
		// Each click toggles pause; timeScale follows, 0 paused and 1 running.
		pause.OnPauseClick();
		Assert.True(gm.isGamePaused);
		Assert.Equal(0f, Time.timeScale);
		pause.OnPauseClick();
		Assert.False(gm.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PoolReusesAndGrows()
	{
		GameObject orb = EngineHost.Prefab("orb");
		GameObject go = Make("pool");
		GenericObjectPooling pool = go.AddComponent<GenericObjectPooling>();
		pool.objectToPool = new List<GameObject> { orb };
		pool.pooledAmount = new[] { 1 };
		go.SetActive(true);
		Run(0.1f);

		// With one pooled orb the same inactive object comes back until it is activated, then the
		// pool grows with a new inactive clone; with growth off and all busy, or for an unknown
		// prefab, null comes back.
		GameObject a = pool.getPooledObject(orb);
		Assert.Same(a, pool.getPooledObject(orb));
		a.SetActive(true);
		GameObject b = pool.getPooledObject(orb);
		Assert.NotSame(a, b);
		Assert.Equal("orb(Clone)", b.name);
		Assert.False(b.activeSelf);
		b.SetActive(true);
		pool.allowGrow = false;
		Assert.Null(pool.getPooledObject(orb));
		Assert.Null(pool.getPooledObject(EngineHost.Prefab("other")));
	}

	[Fact]
	public void HitSlashAndCooldown()
	{
		GameObject go = Make("fx");
		Seven.ObstacleAnimationControl hit = go.AddComponent<Seven.ObstacleAnimationControl>();
		hit.mAnimator = go.AddComponent<Animator>();
		hit.hitCip = new AnimationClip { length = 0.5f };
		AudioSource source = go.AddComponent<AudioSource>();
		AudioClip clip = new AudioClip();
		go.AddComponent<PlayerFX>().slashFX = new[] { clip };
		test cooldown = go.AddComponent<test>();
		UISprite fill = Add<UISprite>("fill", go.transform);
		go.SetActive(true);
		Run(0.1f);

		// isHit lasts the 0.5 s hit clip: still set 0.3 s after the call, cleared by 0.6 s; the
		// slash puts its clip on the object's AudioSource and plays it.
		hit.PlayHitAnimation();
		go.GetComponent<PlayerFX>().PlaySlashFX();
		Assert.True(hit.mAnimator.GetBool("isHit"));
		Assert.Same(clip, source.clip);
		Assert.True(source.isPlaying);
		Run(0.3f);
		Assert.True(hit.mAnimator.GetBool("isHit"));
		Run(0.3f);
		Assert.False(hit.mAnimator.GetBool("isHit"));

		// The fill is about 0.5 after 50 frames, stays within 0..1, is near 0 after 106 frames and
		// back near 1 after 200 more.
		cooldown.doSomething();
		EngineHost.Frames(50);
		Assert.InRange(fill.fillAmount, 0.45f, 0.55f);
		for (int i = 0; i < 56; i++)
		{
			EngineHost.Frames(1);
			Assert.InRange(fill.fillAmount, 0f, 1f);
		}
		Assert.InRange(fill.fillAmount, 0f, 0.1f);
		EngineHost.Frames(200);
		Assert.InRange(fill.fillAmount, 0.99f, 1.01f);
	}

	[Fact]
	public void ShowAndHide()
	{
		SVToggle toggle = Make("panel").AddComponent<SVToggle>();
		toggle.Show();
		Assert.True(toggle.gameObject.activeSelf);
		toggle.Hide();
		Assert.False(toggle.gameObject.activeSelf);

		SimpleEnableScript child = Make("child").AddComponent<SimpleEnableScript>();
		child.OnParentEnabled();
		Assert.True(child.gameObject.activeSelf);
		child.OnParentEnabled();
		Assert.False(child.gameObject.activeSelf);

		UICommonShowHideScript box = Make("box").AddComponent<UICommonShowHideScript>();
		box.ShowHide();
		Assert.True(box.gameObject.activeSelf);
	}
}
