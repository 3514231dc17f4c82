/*
 * Checks the rules beneath the jobs: how twigs are laid on the track, how saved values are
 * written, when the reward button and the present dialog appear, the glow of the shop buttons, the
 * order in which Back closes dialogs, and the fallbacks for unowned characters, taps after game
 * over and billing that is not yet ready.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests
{
	[Fact]
	public void TwigsStartAtTheTenthCellAndEachRowForcesOneSideAndBarsTheNext()
	{
		using (Game g = new Game())
		{
			List<CubeObject> twigs = new List<CubeObject>();
			foreach (Transform t in g.Find("Track").transform)
				if (t.name == "Twig(Clone)") twigs.Add(t.GetComponent<CubeObject>());
			twigs.Sort((a, b) => a.realPosition.z.CompareTo(b.realPosition.z));
			// Cells are 100 apart from z 0, so z 900 is the tenth cell.
			Assert.True(twigs[0].realPosition.z >= 900);

			// A row's twigs stand at its cell or the next; rows are three cells apart or more.
			List<List<Vector2>> rows = new List<List<Vector2>>();
			float start = float.MinValue;
			foreach (CubeObject t in twigs)
			{
				// A twig more than 100 past the current row's start begins a new row, so twigs at
				// a row's cell or the next one share that row.
				if (t.realPosition.z > start + 100)
				{
					start = t.realPosition.z;
					rows.Add(new List<Vector2>());
				}
				rows[rows.Count - 1].Add(new Vector2(t.realPosition.x, t.realPosition.y));
			}
			Vector2[] sides = { new Vector2(-100, 0), new Vector2(100, 0), new Vector2(0, -100), new Vector2(0, 100) };
			// Sides run left, right, down, up; row i must hold side i and lack the next, e.g. row
			// 0 has (-100, 0) but not (100, 0).
			for (int i = 0; i < 4; i++)
			{
				Assert.Contains(sides[i], rows[i]);
				Assert.DoesNotContain(sides[(i + 1) % 4], rows[i]);
			}
		}
	}

	[Fact]
	public void SavedValuesKeepTheirRules()
	{
		using (new Game())
		{
			PlayerInfo.SetSoundOn(false);
			// The sound key stores 1 for muted and 0 for sound on.
			Assert.Equal(1, PlayerPrefs.GetInt("sound_on_v00"));
			PlayerInfo.SetSoundOn(true);
			Assert.Equal(0, PlayerPrefs.GetInt("sound_on_v00"));
			Assert.True(PlayerInfo.SetBestScore(5));
			// SetBestScore returns true and saves only when the score is higher, so 3 after 5
			// leaves 5.
			Assert.False(PlayerInfo.SetBestScore(3));
			Assert.Equal(5, PlayerPrefs.GetInt("best_score_v00"));
			Assert.True(PlayerInfo.PurchaseItem(3));
			Assert.False(PlayerInfo.PurchaseItem(3));
			Assert.False(PlayerInfo.IsUnlockAllCharacter());
		}
	}

	[Fact]
	public void TheRewardButtonNeedsTheFourthGameOverAndAReadyVideo()
	{
		using (Game g = new Game())
		{
			for (int i = 0; i < 3; i++)
			{
				g.Run();
				Assert.Null(g.Find("Reward"));
				g.Retry();
			}
			// Playing the default video outside the reward flow leaves none ready at the fourth
			// game over, so the button stays hidden while the counter reaches 4.
			HZIncentivizedAd.setDisplayListener(null);
			HZIncentivizedAd.show("default");
			g.Run();
			Assert.Null(g.Find("Reward"));
			Assert.Equal(4, PlayerMovement.Ad_Video_Show_Cnt);
		}
	}

	[Fact]
	public void ThePresentDialogComesOnceAtGameOverWithFiftyGold()
	{
		using (Game g = new Game(("player_gold_v00", 49)))
		{
			g.Run();
			// Gold taken on the way counts.
			Assert.Equal(PlayerInfo.GetGold() > 49, g.Find("PresentDialog") != null);
		}
		using (Game g = new Game(("player_gold_v00", 50)))
		{
			g.Run();
			Assert.NotNull(g.Find("PresentDialog"));
			g.Click("PresentClose");
			g.Retry();
			g.Run();
			Assert.Null(g.Find("PresentDialog"));
		}
		List<(string, int)> all = new List<(string, int)> { ("player_gold_v00", 60) };
		// Every character from 0 up to CHARACTER_ALLCNT is marked owned, so the present has
		// nothing left to give.
		for (int i = 0; i < PlayerInfo.CHARACTER_ALLCNT; i++) all.Add(("item_purchase_key_" + i, 1));
		using (Game g = new Game(all.ToArray()))
		{
			g.Run();
			Assert.Null(g.Find("PresentDialog"));
			Assert.False(UIMananger.isFirstTimePresentEnable);
		}
	}

	[Fact]
	public void ShopButtonsGlowFromFiftyGoldAndResetBelow()
	{
		using (Game g = new Game(("player_gold_v00", 50)))
		{
			GameObject shop = g.Find("Shop");
			g.Frames(40);
			Assert.True(shop.GetComponent<UISprite>().color.b < 1);
			Assert.NotEqual(0, shop.transform.localEulerAngles.z);
			// Dropping to 49 gold clears the tint and the rotation within one frame.
			PlayerInfo.AddPlayGold(-1);
			g.Frames(1);
			Assert.Equal(Color.white, shop.GetComponent<UISprite>().color);
			Assert.Equal(0, shop.transform.localEulerAngles.z);
		}
	}

	[Fact]
	public void BackClosesSettingsThenPresentThenShop()
	{
		using (Game g = new Game())
		{
			g.Click("Shop");
			g.Click("Setting");
			g.UI.presentDialog.Show();
			g.Frames(30);
			g.Back();
			g.Frames(30);
			Assert.Null(g.Find("SettingDialog"));
			Assert.NotNull(g.Find("PresentDialog"));
			g.Back();
			g.Frames(30);
			Assert.Null(g.Find("PresentDialog"));
			Assert.NotNull(g.Find("ShopPanel"));
			g.Back();
			Assert.Null(g.Find("ShopPanel"));
			// The Back press that closes the shop does not also open the quit dialog.
			Assert.Null(g.Find("QuitDialog"));
		}
	}

	[Fact]
	public void PlayingAnUnownedCharacterOpensThePresentInstead()
	{
		using (Game g = new Game())
		{
			g.Click("Shop");
			g.Drag("ShopDrag", -150);
			g.Find("Carousel").GetComponent<ShopMananger>().OnSelectItem();
			g.Frames(30);
			Assert.NotNull(g.Find("PresentDialog"));
			Assert.NotNull(g.Find("ShopPanel"));
			// Nothing is saved, so last_select_item_v00 stays at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("last_select_item_v00"));
		}
	}

	[Fact]
	public void NoTurnAfterGameOver()
	{
		using (Game g = new Game())
		{
			g.Run();
			g.Click("Tap");
			g.Frames(30);
			// A w of 1 to three places means the rig kept its identity rotation.
			Assert.Equal(1, g.Find("Rig").transform.rotation.w, 3);
			Assert.DoesNotContain("[sound] button", g.Output);
		}
	}

	[Fact]
	public void PurchaseBeforeBillingIsReadyShowsAnErrorAndInits()
	{
		using (Game g = new Game())
		{
			GPaymnetManagerExample.isInited = false;
			g.UI.OnRemoveAds();
			Assert.Contains("[dialog] Error: PaymnetManagerExample not yet inited", g.Output);
			Assert.DoesNotContain("purchase branch_noads", g.Output);
			// The failed purchase also starts initialisation again.
			Assert.True(GPaymnetManagerExample.isInited);
		}
	}
}
