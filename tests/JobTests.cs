/*
 * Drives the game through its jobs from the boot level and checks what each one leaves behind: the
 * loaded level, saved PlayerPrefs keys, scene objects found by name, label text, and lines written
 * to the captured console output. Most facts open a Game in a using block and act through its
 * Click, Drag, Back, Run and Retry. They add frame counts so that slides, dialogs and reveals have
 * settled before asserting. Facts that need other starting values dispose one Game before building
 * the next, since each constructor resets the engine, the saved values and the static flags.
 */
using System;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// One test a job of the game, each from the boot level.
public class JobTests
{
	/// <summary>
	/// Reads the UILabel text of the named object; when that object is not on screen, Find gives
	/// null and the call throws instead of returning empty text.
	/// </summary>
	static string Text(Game g, string label) { return g.Find(label).GetComponent<UILabel>().text; }

	/// <summary>
	/// The selected character is instantiated under Model, so the first child's name, such as
	/// Item5(Clone), identifies it; with no child this returns null.
	/// </summary>
	static string ModelName(Game g)
	{
		foreach (Transform t in g.Find("Model").transform) return t.name;
		return null;
	}

	[Fact]
	public void BootLoadsMainOnceWithThePluginsStarted()
	{
		using (Game g = new Game())
		{
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.True(Social.localUser.authenticated);
			foreach (string line in new[] { "[billing] init", "[ads] started", "[ads] video fetched: default", "[java] LoadTelbetor()" })
				Assert.Contains(line, g.Output);
			GameObject iap = g.Find("IAPManager");
			// Loading Main directly, without Boot, shows that the IAPManager made at boot survives
			// as the same object and that LoadScene does not come back.
			Application.LoadLevel("Main");
			g.Frames(2);
			Assert.Same(iap, g.Find("IAPManager"));
			Assert.Null(g.Find("LoadScene"));
			// One match means billing was initialised once across both loads of Main.
			Assert.Single(Regex.Matches(g.Output, @"\[billing\] init"));
		}
	}

	[Fact]
	public void MainStartLoadsTheSavedGame()
	{
		using (Game g = new Game(("best_score_v00", 7), ("last_score_v00", 3), ("player_gold_v00", 12), ("play_cnt_v00", 2), ("sound_on_v00", 1), ("item_purchase_key_5", 1), ("last_select_item_v00", 5)))
		{
			Assert.Equal(7, PlayerInfo.GetBestScore());
			Assert.Equal(3, PlayerInfo.GetLastScore());
			Assert.Equal(2, PlayerInfo.GetPlayCnt());
			// A stored sound_on_v00 of 1 reads as sound off, and the Sound button shows the mute
			// sprite to match.
			Assert.False(PlayerInfo.GetSoundOn());
			// Character 0 counts as owned although no purchase key was saved for it.
			Assert.True(PlayerInfo.IsHaveItem(0));
			Assert.Equal("Item5(Clone)", ModelName(g));
			Assert.True(CubeObject.TotalCount >= 25);
			Assert.Equal("12", Text(g, "Gold"));
			Assert.Equal("Tap to start", Text(g, "TapLabel"));
			Assert.Equal("btn_mute", g.Find("Sound").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void TapStartsARunWithMusicAndTheTutorialOnce()
	{
		using (Game g = new Game())
		{
			g.Click("Tap");
			Assert.Contains("[music] play", g.Output);
			Assert.DoesNotContain("banner", g.Output);
			Assert.NotNull(g.Find("Tutorial(Clone)"));
			g.Frames(60);
			Assert.Equal(-400f, g.Find("Menu").transform.localPosition.y);
			Assert.Equal(1f, g.Find("Model").transform.localScale.x);
			g.Frames(80);
			Assert.Null(g.Find("Tutorial(Clone)"));
			// Game's constructor clears tutorialCalled by reflection, so the tutorial shows once
			// per Game; after Retry reloads Main the flag stays set and a new tap shows none.
			g.Run();
			g.Retry();
			g.Click("Tap");
			Assert.Null(g.Find("Tutorial(Clone)"));
		}
	}

	[Fact]
	public void TapTurnsTheRigAQuarterRound()
	{
		using (Game g = new Game())
		{
			g.Click("Tap");
			g.Click("Tap");
			g.Frames(30);
			Assert.Contains("[sound] button", g.Output);
			Vector3 p = g.Find("Player").transform.position;
			// A quarter turn carries the player about 70 units out on x, with y back near 0, each
			// within half a unit.
			Assert.InRange(p.x, 69.5f, 70.5f);
			Assert.InRange(p.y, -0.5f, 0.5f);
		}
	}

	[Fact]
	public void TheRigRunsAndTheTrackFollows()
	{
		using (Game g = new Game())
		{
			g.Click("Tap");
			g.Frames(160);
			Transform player = g.Find("Player").transform;
			Assert.InRange(g.Find("Rig").transform.position.z, 1000, 1100);
			// The score is the player's z divided by 100 and truncated, so a z of 1050 reads as
			// 10.
			Assert.Equal(((int)(player.position.z / 100)).ToString(), Text(g, "Score"));
			CubeObject last = null;
			bool slid = false;
			foreach (Transform t in g.Find("Track").transform)
			{
				CubeObject cube = t.GetComponent<CubeObject>();
				// Non-cube children count as slid only when they are twig clones moved off the
				// centre in x or y; plain cubes are scanned for the one furthest ahead.
				if (t.name != "Cube(Clone)")
					slid |= t.name == "Twig(Clone)" && (t.localPosition.x != 0 || t.localPosition.y != 0);
				else if (last == null || cube.realPosition.z > last.realPosition.z)
					last = cube;
				Assert.True(cube.realPosition.z > 0 || !t.name.EndsWith("(Clone)"));
			}
			Assert.True(last.realPosition.z > 2400);
			Assert.True(slid);
			Assert.True(CubeObject.TotalCount >= 25);
			while (!last.gold.activeSelf) last.InitGold();
			g.Frames(1);
			Transform mesh = g.Find("GoldMesh").transform;
			float y = mesh.localPosition.y;
			g.Frames(10);
			Assert.InRange(mesh.localPosition.y, 1.2f, 1.5f);
			Assert.NotEqual(y, mesh.localPosition.y);
		}
	}

	[Fact]
	public void GoldAndPoisonOnThePlayersFaceAreTaken()
	{
		// The first path cell is where the player stands; InitGold turns a pickup to a random face.
		using (Game g = new Game())
		{
			CubeObject cube = g.Find("Cube(Clone)").GetComponent<CubeObject>();
			GameObject gold = cube.gold;
			while (!gold.activeSelf || gold.transform.up.y < 0.5f) cube.InitGold();
			g.Frames(1);
			Assert.Equal(1, PlayerInfo.GetGold());
			Assert.Equal(1, PlayerPrefs.GetInt("player_gold_v00"));
			Assert.Contains("[sound] gold", g.Output);
			// The taken pickup is destroyed, which Unity's equality reports as null although the
			// reference is kept; its particle stays parented to the cube.
			Assert.True(gold == null);
			Assert.Same(cube.transform, g.Find("GoldParticle").transform.parent);
		}
		using (Game g = new Game())
		{
			CubeObject cube = g.Find("Cube(Clone)").GetComponent<CubeObject>();
			GameObject poison = cube.poison;
			while (!poison.activeSelf || poison.transform.up.y < 0.5f) cube.InitGold();
			g.Frames(1);
			Assert.Contains("[sound] poison", g.Output);
			// Poison sets RotationAngle to -90, and the turn that follows lands the player near x
			// -70, the opposite side from the plain turn's +70.
			Assert.Equal(-90, PlayerMovement.RotationAngle);
			Assert.True(poison == null);
			g.Click("Tap");
			g.Click("Tap");
			g.Frames(30);
			Assert.InRange(g.Find("Player").transform.position.x, -70.5f, -69.5f);
		}
	}

	[Fact]
	public void ATwigEndsTheRunAndTheBestIsSaved()
	{
		using (Game g = new Game())
		{
			g.Run();
			int best = PlayerInfo.GetBestScore();
			Assert.True(best > 0);
			Assert.Equal(best, PlayerPrefs.GetInt("best_score_v00"));
			Assert.Equal(1, PlayerPrefs.GetInt("play_cnt_v00"));
			Assert.Equal("New best!", Text(g, "Best"));
			foreach (string line in new[] { "[sound] hit", "[sound] gameover", "[music] stop", "[games] score " + best })
				Assert.Contains(line, g.Output);
			Assert.Equal(new Vector3(100, 100, 20), g.Find("Player").transform.localScale);
			Assert.Null(g.Find("Reward"));

			g.Retry();
			g.Run();
			// The second run may or may not beat the first, so the expected label is New best!
			// when higher, otherwise Best with the old value, e.g. Best 12.
			bool isNew = PlayerInfo.GetBestScore() > best;
			Assert.Equal(isNew ? "New best!" : "Best " + best, Text(g, "Best"));
			Assert.Equal(2, PlayerPrefs.GetInt("play_cnt_v00"));
		}
	}

	[Fact]
	public void RetryReloadsOnlyOnceTheGameOverPanelIsIn()
	{
		using (Game g = new Game())
		{
			g.Run();
			// Clicking Retry at once does nothing because the game-over panel is not in yet;
			// Game.Retry's 31 frames are what let the click reload Main.
			g.Click("Retry");
			g.Frames(1);
			Assert.True(PlayerMovement.isGameOver);
			g.Retry();
			Assert.False(PlayerMovement.isGameOver);
			Assert.Null(g.Find("GameOver"));
		}
	}

	[Fact]
	public void TheShopSelectsByDragAndPlaysAnOwnedCharacter()
	{
		// Only character 2 is bought; with the free character 0, that gives the count 2 of 86.
		using (Game g = new Game(("item_purchase_key_2", 1)))
		{
			g.Click("Shop");
			g.Frames(2);
			Assert.Null(g.Find("Menu"));
			Assert.Equal("Character 1", Text(g, "ShopName"));
			Assert.Equal("2/86", Text(g, "ShopCount"));
			// ShopPlay shows only for owned characters, so it is there for character 0 and gone
			// after the drag to the unowned character 1.
			Assert.NotNull(g.Find("ShopPlay"));
			g.Drag("ShopDrag", -140);
			g.Frames(60);
			Assert.Contains("[sound] shopitem", g.Output);
			Assert.Equal("Character 2", Text(g, "ShopName"));
			Assert.Null(g.Find("ShopPlay"));
			// A drag of -140 snaps the carousel to one item width, -150 within a unit.
			Assert.InRange(g.Find("Carousel").transform.localPosition.x, -151, -149);
			g.Drag("ShopDrag", -150);
			g.Frames(60);
			g.Click("ShopPlay");
			Assert.Equal(2, PlayerPrefs.GetInt("last_select_item_v00"));
			Assert.Equal("Item2(Clone)", ModelName(g));
			Assert.NotNull(g.Find("Menu"));
			Assert.Null(g.Find("ShopPanel"));

			g.Click("Shop");
			g.Frames(2);
			Assert.Equal("Character 3", Text(g, "ShopName"));
			g.Click("ShopClose");
			g.Click("Tap");
			g.Click("Shop");
			Assert.Null(g.Find("ShopPanel"));
		}
	}

	[Fact]
	public void ThePresentRevealsAndGivesACharacter()
	{
		using (Game g = new Game())
		{
			g.UI.presentDialog.Show();
			g.Frames(30);
			Assert.Equal("", Text(g, "PresentName"));
			Assert.True(g.Find("BoxSprite").GetComponent<UISprite>().enabled);
			g.Click("PresentOpen");
			// Close is clicked right after Open, yet 70 frames later the dialog is still up, so it
			// cannot be closed during the reveal.
			g.Click("PresentClose");
			g.Frames(70);
			Assert.NotNull(g.Find("PresentDialog"));
			Assert.Contains("[sound] boxopen", g.Output);
			Assert.Contains("[sound] reveal", g.Output);
			string name = Text(g, "PresentName");
			Assert.Equal(PresentDialog.Last_Character, name);
			// The key is the display number less one, e.g. Character 12 gives key 11; a present is
			// never character 0 and never past key 85.
			int key = int.Parse(name.Substring("Character ".Length)) - 1;
			Assert.InRange(key, 1, 85);
			Assert.True(PlayerInfo.IsHaveItem(key));
			Assert.True(g.Find("PresentNew").GetComponent<UILabel>().enabled);
			g.Click("PresentPlay");
			g.Frames(30);
			Assert.Equal(key, PlayerPrefs.GetInt("last_select_item_v00"));
			Assert.Null(g.Find("PresentDialog"));
		}
	}

	[Fact]
	public void SettingsOpenAndClose()
	{
		using (Game g = new Game())
		{
			g.Click("Shop");
			g.Click("Setting");
			g.Frames(30);
			Assert.NotNull(g.Find("SettingDialog"));
			g.Click("SettingClose");
			g.Frames(30);
			Assert.Null(g.Find("SettingDialog"));
		}
	}

	[Fact]
	public void SoundButtonMutesAndButtonsSwapSprites()
	{
		using (Game g = new Game())
		{
			GameObject shop = g.Find("Shop");
			shop.SendMessage("OnPress", true);
			Assert.Equal("btn_shop_press", shop.GetComponent<UISprite>().spriteName);
			shop.SendMessage("OnPress", false);
			Assert.Equal("btn_shop", shop.GetComponent<UISprite>().spriteName);
			// The click plays the button sound and then mutes; while muted the key holds 1, and
			// tapping to start plays no music.
			g.Click("Sound");
			Assert.Contains("[sound] button", g.Output);
			Assert.Equal(1, PlayerPrefs.GetInt("sound_on_v00"));
			Assert.Equal("btn_mute", g.Find("Sound").GetComponent<UISprite>().spriteName);
			g.Click("Tap");
			Assert.DoesNotContain("[music] play", g.Output);
			g.Click("Sound");
			Assert.Equal(0, PlayerPrefs.GetInt("sound_on_v00"));
			Assert.Equal("btn_sound", g.Find("Sound").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void BackOpensTheQuitDialog()
	{
		using (Game g = new Game())
		{
			// Back opens the quit dialog and freezes time; Cancel restores time at once, while the
			// dialog takes its 30 frames to leave.
			g.Back();
			g.Frames(30);
			Assert.NotNull(g.Find("QuitDialog"));
			Assert.Equal(0, Time.timeScale);
			g.Click("QuitCancel");
			Assert.Equal(1, Time.timeScale);
			g.Frames(30);
			Assert.Null(g.Find("QuitDialog"));
			g.Back();
			g.Frames(30);
			g.Click("QuitOk");
			Assert.True(Engine.quit);
			Assert.Contains("[app] quit", g.Output);
		}
	}

	[Fact]
	public void TheRewardedVideoGivesGold()
	{
		// The Reward button needs the fourth game over, so the first three are retried.
		using (Game g = new Game(("player_gold_v00", 45)))
		{
			for (int i = 0; i < 3; i++)
			{
				g.Run();
				g.Retry();
			}
			g.Run();
			Assert.Null(g.Find("PresentDialog"));
			int gold = PlayerInfo.GetGold();
			g.Click("Reward");
			Assert.Null(g.Find("Reward"));
			Assert.Contains("[ads] video shown: default", g.Output);
			Assert.Equal(gold + 10, PlayerPrefs.GetInt("player_gold_v00"));
			Assert.Equal(0, PlayerMovement.Ad_Show_Cnt);
			Assert.Equal(0, PlayerMovement.Ad_Video_Show_Cnt);
			Assert.True(HZIncentivizedAd.isAvailable("default"));
			// Thirty frames later the reward dialog is up, and with the added 10 gold the present
			// dialog has opened too.
			g.Frames(30);
			Assert.NotNull(g.Find("RewardDialog"));
			Assert.NotNull(g.Find("PresentDialog"));
			g.Click("RewardOk");
			g.Frames(30);
			Assert.Null(g.Find("RewardDialog"));
		}
	}

	[Fact]
	public void AdsStayRemovedAndPurchasesAreAskedUnpaid()
	{
		using (Game g = new Game())
		{
			GoogleMobileAdsDemoScript.RequestBanner();
			GoogleMobileAdsDemoScript.ShowInterstitial();
			Assert.DoesNotContain("shown", g.Output);
			g.UI.OnRemoveAds();
			Assert.Contains("[billing] purchase branch_noads refused: unpaid", g.Output);
			g.UI.OnRestore();
			Assert.Contains("[billing] restore", g.Output);
			Assert.False(IAPManager.IsPurcahseNoAd());
			IAPManager iap = g.Find("IAPManager").GetComponent<IAPManager>();
			iap.FailPurchase();
			Assert.Contains("[billing] purchase android.test.item_unavailable refused: unpaid", g.Output);
			iap.ConsumeProduct();
			Assert.Contains("[dialog] Error: You do not own product to consume it", g.Output);
			// PurchaseRemoveAD sets remove_ad_purchase_v1 and hides the banner directly, without a
			// billing purchase.
			PlayerInfo.PurchaseRemoveAD();
			Assert.Equal(1, PlayerPrefs.GetInt("remove_ad_purchase_v1"));
			Assert.Contains("[ads] banner hidden", g.Output);
		}
	}

	[Fact]
	public void TheLeaderboardShowsTheReportedBest()
	{
		using (Game g = new Game())
		{
			g.Click("Leaderboard");
			Assert.Contains("[games] leaderboard YOUR_LEADERBOARD_ID: no scores", g.Output);
			g.Run();
			g.Click("Leaderboard");
			Assert.Contains("[games] leaderboard YOUR_LEADERBOARD_ID: best " + PlayerInfo.GetBestScore(), g.Output);

			// Signed out, the button signs in instead.
			Engine.Reset();
			// Engine.Reset signs the player out; Activate and OnLeaderBoard then sign in again, so
			// sign-ins reach two while leaderboard lines stay at two.
			PlayGamesPlatform.Activate();
			testGPGMenu.OnLeaderBoard();
			Assert.Equal(2, Regex.Matches(g.Output, @"\[games\] signed in").Count);
			Assert.Equal(2, Regex.Matches(g.Output, @"\[games\] leaderboard").Count);
		}
	}

	[Fact]
	public void ShareSendsTheTextAndAScreenshot()
	{
		using (Game g = new Game())
		{
			g.Run();
			g.Click("Share");
			// After the text come the store link, an empty argument, the screenshot written as its
			// length in chars, and another empty argument.
			const string linkThenImage = @"\nhttps://play.google.com/store/apps/details?id=com.telbetor.thebranch, , <";
			Assert.Matches(Regex.Escape("[java] StartShareIntentMedia(The Branch, I scored " + Text(g, "Score") + " on the branch!" + linkThenImage) + @"\d+ chars>, \)", g.Output);
			g.UI.presentDialog.Show();
			g.Frames(30);
			g.Click("PresentOpen");
			g.Frames(70);
			g.Click("ShareChar");
			// The character share is checked only up to the image, because Contains is given fixed
			// text with no pattern for the length.
			Assert.Contains("[java] StartShareIntentMedia(The Branch, I got " + Text(g, "PresentName") + "!" + linkThenImage, g.Output);
		}
	}

	[Fact]
	public void LikeAndReviewOpenThePages()
	{
		using (Game g = new Game())
		{
			g.Click("Like");
			Assert.Contains("[java] ShowTelbetorFacebook()", g.Output);
			g.Click("Review");
			Assert.Contains("[url] market://details?id=com.telbetor.thebranch", g.Output);
			IAPManager.ShowReviewPage();
			Assert.Contains("[billing] store page YOUR_APP_STORE_ID", g.Output);
		}
	}

	[Fact]
	public void ResumeInARunCountsDownFrozen()
	{
		using (Game g = new Game())
		{
			// Pausing and resuming mid-run puts up a Timer clone with time frozen, so the rig
			// holds its z for 60 frames.
			g.Click("Tap");
			Engine.Pause(true);
			Engine.Pause(false);
			g.Frames(1);
			Assert.NotNull(g.Find("Timer(Clone)"));
			Assert.Equal(0, Time.timeScale);
			float z = g.Find("Rig").transform.position.z;
			g.Frames(60);
			Assert.Equal(z, g.Find("Rig").transform.position.z);
			g.Frames(130);
			Assert.Equal(1, Time.timeScale);
			Assert.Null(g.Find("Timer(Clone)"));
			Assert.Equal(2, Regex.Matches(g.Output, @"\[games\] activated").Count);
		}
	}

	[Fact]
	public void TextFollowsTheSystemLanguage()
	{
		// The original LANG is kept and restored in finally, so later tests see the original
		// language.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			// French and Brazilian Portuguese are translated; German has no translation and falls
			// back to English.
			foreach (string[] c in new[] { new[] { "fr_FR", "Touchez pour commencer" }, new[] { "pt_BR", "Toque para começar" }, new[] { "de_DE", "Tap to start" } })
			{
				Environment.SetEnvironmentVariable("LANG", c[0]);
				using (Game g = new Game()) Assert.Equal(c[1], Text(g, "TapLabel"));
			}
			Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
			using (Game g = new Game())
			{
				Assert.Equal("탭하여 시작", Text(g, "TapLabel"));
				Assert.Equal("Korean", g.Find("TapLabel").GetComponent<UILabel>().font.name);
				g.Click("Shop");
				g.Frames(1);
				Assert.Equal("캐릭터 1", Text(g, "ShopNameKorean"));
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void JavaMessagesAreKept()
	{
		using (Game g = new Game())
		{
			SendJava(g, "hello", "world");
			g.Run();
			g.Retry();
			SendJava(g, "again", "there");
		}
	}

	static void SendJava(Game g, string call, string toUnity)
	{
		// Game.Field reads a private instance field by reflection, so the field names must match
		// those in the plugin classes.
		g.Find("PluginMgr_Android").SendMessage("CallFunctionName", call);
		Assert.Equal(call, Game.Field<string>(g.Find("PluginMgr_Android").GetComponent<PluginMgr_Android>(), "strLabelReceiveMessage"));
		g.Find("TelbetorAndroid").SendMessage("ToUnity", toUnity);
		Assert.Equal(toUnity, Game.Field<string>(g.Find("TelbetorAndroid").GetComponent<TelbetorAndroid>(), "str"));
	}

	[Fact]
	public void MakeRelativePathDecodesEscapes()
	{
		// Without a trailing slash, the base's last segment stays in the result; with one it
		// drops. In both cases %20 is decoded to a space.
		Assert.Equal("p/a b", IAPManager.MakeRelativePath("file:///data/p", "file:///data/p/a%20b"));
		Assert.Equal("a b", IAPManager.MakeRelativePath("file:///data/p/", "file:///data/p/a%20b"));
	}
}
