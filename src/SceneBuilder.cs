/*
 * Builds the objects of the "Boot" and "Main" levels in code. The engine's level loader calls
 * Build with the level's name, and any other name builds nothing. BuildMain runs in order because
 * each reference must exist before it is assigned: the rig comes before the GameOver buttons that
 * target it, and the present labels come before the localized texts that name them. The helpers
 * Make, Label, Button, Tween, Dialog and Text each create one object or entry, attach its
 * components and return it for the caller to wire. Objects the game shows later are made inactive,
 * and most tweens are added disabled.
 */
using UnityEngine;

/// <summary>
/// Builds the boot level and "Main" in code, setting the references the Inspector sets in the
/// editor. Art is a blank placeholder: named clips, fonts and sprites, plain boxes.
/// </summary>
public static class SceneBuilder {

	/// <summary>
	/// A level name other than "Main" or "Boot" builds nothing, so after the engine clears the old
	/// roots only kept objects remain.
	/// </summary>
	public static void Build(string level) {
		if(level == "Main")
			BuildMain();
		else if(level == "Boot")
			BuildBoot();
	}

	static void BuildBoot() {
		new GameObject("LoadScene").AddComponent<LoadScene>();

		GameObject gpg = new GameObject("GooglePlayMananger");
		// The manager and its gpg component share one object; the assignment stands in for the
		// Inspector link.
		gpg.AddComponent<GooglePlayMananger>().gpg = gpg.AddComponent<testGPGMenu>();

		new GameObject("IAPManager").AddComponent<IAPManager>();
		new GameObject("GoogleMobileAdsDemoScript").AddComponent<GoogleMobileAdsDemoScript>();
	}

	static void BuildMain() {
		// The Android activity sends its messages to these two by name while the game runs.
		new GameObject("PluginMgr_Android").AddComponent<PluginMgr_Android>();
		new GameObject("TelbetorAndroid").AddComponent<TelbetorAndroid>();

		// Sounds, in the order the PlaySound calls index them.
		GameObject soundObj = Make("SoundManager", null);
		// The effects source sits on the SoundManager object itself and the music source on its
		// child; PlayerInfo later receives both in the order {sfx, music}.
		AudioSource sfx = soundObj.AddComponent<AudioSource>();
		AudioSource music = Make("Music", soundObj.transform).AddComponent<AudioSource>();
		SoundManager sound = soundObj.AddComponent<SoundManager>();
		sound.BGM = music;
		// SoundEnum.SND_MENU_BUTTON is 3, which selects "button" here. Inserting a clip anywhere
		// but at the end shifts every later index.
		string[] clips = {"gold", "poison", "hit", "button", "gameover", "boxopen", "reveal", "shopitem"};
		sound.audioClip = new AudioClip[clips.Length];
		for(int i = 0; i < clips.Length; i++)
			sound.audioClip[i] = new AudioClip(clips[i]);

		// Program.Show finds the UI root by the name "UI" and lists its active children, so
		// renaming it breaks the screen command.
		Transform ui = Make("UI", null).transform;
		UIMananger uiManager = ui.gameObject.AddComponent<UIMananger>();
		// The rig is created early because the GameOver slide and the Retry button target it.
		PlayerMovement movement = Make("Rig", null).AddComponent<PlayerMovement>();

		UILabel scoreLabel = Label("Score", ui, "0");
		UILabel goldLabel = Label("Gold", ui, "0");

		// The whole screen is the tap button; its label fades when a run starts.
		GameObject tap = Button("Tap", ui, uiManager, "OnClickBtn", null);
		UILabel tapLabel = Label("TapLabel", tap.transform, "");
		// The fade is added disabled and becomes the second entry of uiManager.tweenAlpha.
		TweenAlpha tapFade = Tween<TweenAlpha>(tapLabel.gameObject, 0.5f, false, null, null);
		tapFade.to = 0;

		GameObject menu = Make("Menu", ui);
		// Unlike most tweens here, the menu slide is added enabled, starting from y = -400.
		TweenPosition menuSlide = Tween<TweenPosition>(menu, 0.5f, true, null, null);
		menuSlide.from = new Vector3(0, -400, 0);
		// The shop button's glow and rock tweens are both added disabled and handed to uiManager
		// as tweenColor and shopRotation.
		GameObject shopBtn = Button("Shop", menu.transform, uiManager, "OnShowShop", "btn_shop");
		TweenColor glow = Tween<TweenColor>(shopBtn, 0.5f, false, null, null);
		glow.to = new Color(1f, 0.85f, 0.2f);
		TweenRotation rock = Tween<TweenRotation>(shopBtn, 0.5f, false, null, null);
		rock.to = new Vector3(0, 0, 15);
		Button("Leaderboard", menu.transform, uiManager, "OnShowLeaderborad", "btn_rank");
		// Passing a sprite name makes Button add the UIbuttonSprite fetched here; PlayerInfo later
		// receives it as sprite_btn.
		UIbuttonSprite soundBtn = Button("Sound", menu.transform, uiManager, "OnSelectSound", "btn_sound").GetComponent<UIbuttonSprite>();
		Button("Like", menu.transform, uiManager, "OnClickLike", "btn_like");
		Button("Review", menu.transform, uiManager, "OnClickReivew", "btn_review");

		GameObject over = Make("GameOver", ui);
		// When the GameOver slide ends, it calls OnFinishiUI on the rig's object, not on the UI
		// manager.
		TweenPosition overSlide = Tween<TweenPosition>(over, 0.5f, true, movement, "OnFinishiUI");
		overSlide.from = new Vector3(0, 400, 0);
		UILabel overTitle = Label("GameOverTitle", over.transform, "");
		UILabel bestLabel = Label("Best", over.transform, "");
		Button("Retry", over.transform, movement, "OnClickRetry", "btn_retry");
		Button("Share", over.transform, uiManager, "OnClickShare", "btn_share");
		GameObject rewardBtn = Button("Reward", over.transform, uiManager, "OnClickReward", "btn_reward");
		// The panel is deactivated after its children are built, so the children stay active
		// themselves but are hidden through their parent.
		over.SetActive(false);

		GameObject fade = Make("Fade", ui);
		// The overlay starts fully transparent; fadeIn goes from alpha 0 to 0.6 and is the first
		// entry of uiManager.tweenAlpha.
		fade.AddComponent<UISprite>().alpha = 0;
		TweenAlpha fadeIn = Tween<TweenAlpha>(fade, 0.5f, false, null, null);
		fadeIn.from = 0;
		fadeIn.to = 0.6f;

		UILabel tutorialLabel = Label("Tutorial", ui, "");
		// This 2 s fade is added enabled but sits on an inactive label; when it ends, it calls
		// OnTutorialEnd on the UI manager.
		TweenAlpha tutorialFade = Tween<TweenAlpha>(tutorialLabel.gameObject, 2f, true, uiManager, "OnTutorialEnd");
		tutorialFade.to = 0;
		tutorialLabel.gameObject.SetActive(false);

		UILabel timerLabel = Label("Timer", ui, "3");
		// The countdown scales from 2 over 3 s while the label reads "3", then calls
		// OnTweenEndTimer on the UI manager.
		TweenScale countdown = Tween<TweenScale>(timerLabel.gameObject, 3f, true, uiManager, "OnTweenEndTimer");
		countdown.from = new Vector3(2, 2, 2);
		timerLabel.gameObject.SetActive(false);

		// The shop: 86 characters one after another, the one at the middle (x = 0) selected.
		GameObject shopPanel = Make("ShopPanel", ui);
		GameObject carousel = Make("Carousel", shopPanel.transform);
		ShopMananger shop = carousel.AddComponent<ShopMananger>();
		shop.panel = shopPanel;
		shop.items = new ShopItem[PlayerInfo.CHARACTER_ALLCNT];
		for(int k = 0; k < shop.items.Length; k++) {
			GameObject itemObj = Make("Item" + k, carousel.transform);
			// Item k sits at x = 150·k inside the carousel, so Item0 starts at the middle point (x
			// = 0), Item1 at 150 and Item2 at 300.
			itemObj.transform.localPosition = new Vector3(150 * k, 0, 0);
			ShopItem item = itemObj.AddComponent<ShopItem>();
			// The key is the zero-based index, while the display names count from one: Item0 is
			// "Character 1".
			item.key = k;
			item.labelName = "Character " + (k + 1);
			item.koreaName = "캐릭터 " + (k + 1);
			// Each item's renderer is on its own child "Mesh", not on the item object.
			item.renderer = Make("Mesh", itemObj.transform).AddComponent<MeshRenderer>();
			shop.items[k] = item;
		}
		shop.middlePoint = Make("Middle", shopPanel.transform).transform;
		// The array's order fixes what each index means: 0 is the Korean name, 1 the count and 2
		// the name. Index 0 starts hidden.
		shop.labels = new UILabel[] {Label("ShopNameKorean", shopPanel.transform, ""), Label("ShopCount", shopPanel.transform, ""), Label("ShopName", shopPanel.transform, "")};
		shop.labels[0].gameObject.SetActive(false);
		shop.playBtn = Button("ShopPlay", shopPanel.transform, shop, "OnSelectItem", null);
		Button("ShopClose", shopPanel.transform, shop, "OnQuit", null);
		Button("Setting", shopPanel.transform, shop, "OnSetting", null);
		// The RemoveAds button sends its click to the UI manager even though the shop holds the
		// reference.
		shop.RemoveAdBtn = Button("RemoveAds", shopPanel.transform, uiManager, "OnRemoveAds", null);
		shop.dragPanelContents = Make("ShopDrag", shopPanel.transform).AddComponent<UIDragPanelContents>();
		// Dragging moves the carousel transform that holds the items, not the shop panel.
		shop.dragPanelContents.panel = carousel.transform;
		shop.uiMananger = uiManager;
		shopPanel.SetActive(false);

		TweenScale scale;
		TweenAlpha alpha;
		// Dialog hands back its two tweens through the shared scale and alpha variables, and each
		// later Dialog call overwrites them, so each dialog's arrays must be filled right after
		// its own call.
		SettingDialog setting = Dialog<SettingDialog>("SettingDialog", ui, "OnFinish", out scale, out alpha);
		setting.tweenScale = new TweenScale[] {scale};
		setting.tweenAlpha = new TweenAlpha[] {alpha};
		Button("SettingClose", setting.transform, setting, "OnQuit", null);
		Button("Restore", setting.transform, uiManager, "OnRestore", null);
		shop.settingDialog = setting;

		QuitDialog quit = Dialog<QuitDialog>("QuitDialog", ui, "OnFinish", out scale, out alpha);
		quit.tweenScale = new TweenScale[] {scale};
		quit.tweenAlpha = new TweenAlpha[] {alpha};
		UILabel quitLabel = Label("QuitText", quit.transform, "");
		Button("QuitOk", quit.transform, quit, "OnQuitOk", null);
		Button("QuitCancel", quit.transform, quit, "OnQuit", null);

		RewardDialog reward = Dialog<RewardDialog>("RewardDialog", ui, "OnFinish", out scale, out alpha);
		reward.tweenScale = new TweenScale[] {scale};
		reward.tweenAlpha = new TweenAlpha[] {alpha};
		UILabel rewardLabel = Label("RewardText", reward.transform, "");
		Button("RewardOk", reward.transform, reward, "OnQuitOk", null);

		// This dialog's scale tween calls OnFinishTween instead of OnFinish, and the tweens are
		// stored as single fields rather than arrays.
		PresentDialog present = Dialog<PresentDialog>("PresentDialog", ui, "OnFinishTween", out scale, out alpha);
		present.presentDialog = scale;
		present.tweenAlpha = alpha;
		present.shopManager = shop;
		GameObject box = Make("Box", present.transform);
		present.boxSprite = Make("BoxSprite", box.transform).AddComponent<UISprite>();
		Button("PresentOpen", box.transform, present, "OnPurchase", null);
		// The burst's end reveals the character.
		present.boxParticle = Make("BoxParticle", present.transform);
		// The burst's scale tween is enabled and grows from zero over 1 s, but its object starts
		// inactive; when it ends, it calls OnFinishPurchase on the dialog.
		Tween<TweenScale>(present.boxParticle, 1f, true, present, "OnFinishPurchase").from = Vector3.zero;
		present.boxParticle.SetActive(false);
		GameObject character = Make("Character", present.transform);
		present.meshParent = Make("PresentModel", character.transform).transform;
		Button("PresentPlay", character.transform, present, "OnPlay", null);
		Button("ShareChar", character.transform, uiManager, "OnShareChar", null);
		// The array's order is {box, character}.
		present.objects = new GameObject[] {box, character};
		// Labels 1 and 2 are assigned here before the localization table refers to them as
		// present.labels[1] and present.labels[2].
		present.labels = new UILabel[] {Label("PresentName", present.transform, ""), Label("PresentNew", present.transform, ""), Label("PresentHave", present.transform, "")};
		Button("PresentClose", present.transform, present, "OnQuit", null);
		shop.presentDialog = present;

		// The panels' order is {shopPanel, menu}; the tweenAlpha order below is {fadeIn, tapFade}.
		uiManager.panels = new GameObject[] {shopPanel, menu};
		uiManager.tweenpos = new TweenPosition[] {menuSlide};
		uiManager.tweenpos_gameOver = new TweenPosition[] {overSlide};
		uiManager.tweenAlpha = new TweenAlpha[] {fadeIn, tapFade};
		uiManager.playerMovement = movement;
		uiManager.shopManager = shop;
		uiManager.tweenColor = new TweenColor[] {glow};
		uiManager.shopRotation = new TweenRotation[] {rock};
		uiManager.rewardBtn = rewardBtn;
		uiManager.tutorial = tutorialLabel.gameObject;
		uiManager.timer = timerLabel.gameObject;
		uiManager.rewardDialog = reward;
		uiManager.presentDialog = present;

		// The back-button object holds the same quit, setting and present dialogs and shop as the
		// rest of the UI, not copies of them.
		BackButtonMananger back = Make("BackButton", null).AddComponent<BackButtonMananger>();
		back.quitDialog = quit;
		back.settingDialog = setting;
		back.shopManager = shop;
		back.presentDialog = present;

		// The player rides on top of the branch; the rig turns it round the branch's axis.
		GameObject player = Make("Player", movement.transform);
		// Under the rig, the player sits 70 units up and is scaled 20 times.
		player.transform.localPosition = new Vector3(0, 70, 0);
		player.transform.localScale = new Vector3(20, 20, 20);
		// A kinematic body is not moved by physics; the rig's transform carries the player.
		player.AddComponent<Rigidbody>().isKinematic = true;
		PlayerObject playerObj = player.AddComponent<PlayerObject>();
		playerObj.playerMovement = movement;
		playerObj.capsuleCollider = player.AddComponent<CapsuleCollider>();
		playerObj.boxCollider = player.AddComponent<BoxCollider>();
		// Only the capsule collider starts enabled; the box collider is added disabled.
		playerObj.boxCollider.enabled = false;
		GameObject model = Make("Model", player.transform);
		playerObj.tweenScale = Tween<TweenScale>(model, 0.5f, false, null, null);
		playerObj.tweenScale.from = new Vector3(0.5f, 0.5f, 0.5f);
		playerObj.tweenRoation = Tween<TweenRotation>(model, 0.5f, false, null, null);
		playerObj.tweenRoation.from = new Vector3(0, 180, 0);
		playerObj.tweenPosition = Tween<TweenPosition>(model, 0.5f, false, null, null);
		playerObj.tweenPosition.from = new Vector3(0, -1, 0);
		// The shop puts its model under the same Model node that the player's scale, rotation and
		// position tweens move.
		shop.meshParent = model.transform;

		movement.uiManager = uiManager;
		movement.player = player;
		movement.playerObj = playerObj;
		movement.shadow = Make("Shadow", movement.transform);
		movement.background = Make("Background", null).AddComponent<MeshRenderer>();
		movement.scoreLabel = scoreLabel;
		movement.bestLabel = bestLabel;
		// The rig shares the player's own position and scale tween instances; it does not receive
		// copies.
		movement.tweenPosChar = playerObj.tweenPosition;
		movement.tweenScaleChar = playerObj.tweenScale;

		GameObject track = Make("Track", null);
		CubeCreator creator = track.AddComponent<CubeCreator>();
		creator.shopManager = shop;
		// The templates are {path cube, twig} under Track, in that order.
		creator.baseObject = new CubeObject[] {PathCube(track.transform), Twig(track.transform)};

		PlayerInfo info = Make("PlayerInfo", null).AddComponent<PlayerInfo>();
		info.labels = new UILabel[] {goldLabel};
		info.audioSources = new AudioSource[] {sfx, music};
		info.sprite_btn = new UIbuttonSprite[] {soundBtn};

		Localize localize = Make("Localize", null).AddComponent<Localize>();
		// Font index 1 is the Korean font, and every Text entry sets korean_font to 1.
		localize.font = new UIFont[] {new UIFont("Latin"), new UIFont("Korean")};
		localize.localizeData = new Localize.LocalizeData[] {
			Text(tapLabel, "Tap to start", "Touchez pour commencer", "탭하여 시작", "Toque para começar"),
			Text(overTitle, "Game over", "Partie terminée", "게임 오버", "Fim de jogo"),
			Text(null, "New best!", "Nouveau record !", "최고 기록!", "Novo recorde!"),
			Text(null, "Best", "Record", "최고", "Recorde"),
			Text(null, "I scored ", "J'ai fait ", "내 점수 ", "Fiz "),
			Text(null, " on the branch!", " sur la branche !", "점!", " no galho!"),
			Text(null, "I got ", "J'ai eu ", "새 캐릭터 ", "Ganhei "),
			Text(null, "!", " !", " 획득!", "!"),
			Text(present.labels[1], "New!", "Nouveau !", "새 캐릭터!", "Novo!"),
			Text(present.labels[2], "Already have", "Déjà obtenu", "이미 있어요", "Já tenho"),
			Text(tutorialLabel, "Tap to turn the branch", "Touchez pour tourner la branche", "탭하면 가지가 돌아요", "Toque para girar o galho"),
			Text(quitLabel, "Quit the game?", "Quitter le jeu ?", "게임을 종료할까요?", "Sair do jogo?"),
			Text(rewardLabel, "+10 gold!", "+10 pièces d'or !", "골드 +10!", "+10 de ouro!"),
		};
	}

	/// <summary>
	/// A path cell: gold and poison pivots that CubeCreator turns to one of the four faces.
	/// </summary>
	static CubeObject PathCube(Transform track) {
		GameObject cube = Make("Cube", track);
		// At scale 100, a pickup placed 0.6 up inside the cube ends up 60 units above the cube's
		// centre with a size of 30.
		cube.transform.localScale = new Vector3(100, 100, 100);
		CubeObject cell = cube.AddComponent<CubeObject>();
		// Only path cells set countSize; the twig leaves it unset.
		cell.countSize = 1;
		cell.cubeParent = Make("Body", cube.transform);

		GameObject gold = Pickup("Gold", cube.transform);
		GoldObject goldObj = gold.AddComponent<GoldObject>();
		goldObj.goldMesh = Make("GoldMesh", gold.transform);
		goldObj.particle = Make("GoldParticle", gold.transform);
		goldObj.particle.SetActive(false);
		// Pickup returns the tagged item, whose parent is the pivot, so gold and poison refer to
		// the pivots that get turned and shown, not to the items.
		cell.gold = gold.transform.parent.gameObject;
		// Poison gets the same pivot and tagged item but no GoldObject, mesh or particle.
		cell.poison = Pickup("Poison", cube.transform).transform.parent.gameObject;
		return cell;
	}

	static GameObject Pickup(string tag, Transform cube) {
		GameObject pivot = Make(tag, cube);
		GameObject item = Make(tag + "Item", pivot.transform);
		// The tag, "Gold" or "Poison", is the name of the pivot as well.
		item.tag = tag;
		item.transform.localPosition = new Vector3(0, 0.6f, 0);
		item.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		item.AddComponent<BoxCollider>();
		// The pivot starts inactive, which hides the item and its collider until the pivot is
		// activated.
		pivot.SetActive(false);
		return item;
	}

	/// <summary>
	/// A twig: its body grows out from the branch's face. The front box is a little longer than the
	/// side box, so the Front ray meets it before the player touches the side.
	/// </summary>
	static CubeObject Twig(Transform track) {
		GameObject twig = Make("Twig", track);
		twig.transform.localScale = new Vector3(100, 100, 100);
		CubeObject cell = twig.AddComponent<CubeObject>();
		cell.cubeParent = Make("TwigBody", twig.transform);
		// The body starts at zero scale, so the twig's colliders have no size until the body is
		// scaled up.
		cell.cubeParent.transform.localScale = Vector3.zero;
		GameObject side = Make("TwigSide", cell.cubeParent.transform);
		side.tag = "Collider";
		// The side box is tagged "Collider" and is 0.6 deep; the front box below, tagged "Front",
		// keeps its default size.
		side.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.6f);
		GameObject front = Make("TwigFront", cell.cubeParent.transform);
		front.tag = "Front";
		front.AddComponent<BoxCollider>();
		return cell;
	}

	/// <summary>
	/// Only a child has its local position, rotation and scale reset, so it sits at its parent's
	/// origin and takes the parent's scale, such as an item under a cube scaled 100. A root keeps
	/// the defaults of a new object.
	/// </summary>
	static GameObject Make(string name, Transform parent) {
		GameObject obj = new GameObject(name);
		if(parent != null) {
			obj.transform.parent = parent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		return obj;
	}

	static UILabel Label(string name, Transform parent, string text) {
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// With a sprite name, the button also swaps to its pressed sprite and plays the menu sound.
	/// </summary>
	static GameObject Button(string name, Transform parent, MonoBehaviour target, string function, string sprite) {
		GameObject obj = Make(name, parent);
		UIButtonMessage message = obj.AddComponent<UIButtonMessage>();
		// The target must not be null, because the message goes to the target's object by function
		// name.
		message.target = target.gameObject;
		message.functionName = function;
		if(sprite != null) {
			UIbuttonSprite swap = obj.AddComponent<UIbuttonSprite>();
			swap.tweenTarget = obj.AddComponent<UISprite>();
			// For "btn_shop" the names are "btn_shop" and "btn_shop_press"; the swap drives the
			// UISprite added on the same object.
			swap.spriteName = new string[] {sprite, sprite + "_press"};
		}
		return obj;
	}

	/// <summary>
	/// Without a receiver, the call name is ignored and the tween calls nothing when it finishes.
	/// </summary>
	static T Tween<T>(GameObject obj, float duration, bool on, MonoBehaviour receiver, string call) where T : UITweener, new() {
		T tween = obj.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = on;
		if(receiver != null) {
			tween.eventReceiver = receiver.gameObject;
			tween.callWhenFinished = call;
		}
		return tween;
	}

	/// <summary>
	/// An inactive dialog that fades and scales in; the scale tween's end calls its finish method.
	/// </summary>
	static T Dialog<T>(string name, Transform parent, string finish, out TweenScale scale, out TweenAlpha alpha) where T : MonoBehaviour, new() {
		GameObject obj = Make(name, parent);
		obj.AddComponent<UISprite>();
		T dialog = obj.AddComponent<T>();
		// The alpha tween goes from 0 over 0.3 s and starts disabled, like the scale tween after
		// it.
		alpha = Tween<TweenAlpha>(obj, 0.3f, false, null, null);
		alpha.from = 0;
		// The dialog component itself receives the scale tween's finish call.
		scale = Tween<TweenScale>(obj, 0.3f, false, dialog, finish);
		scale.from = new Vector3(0.5f, 0.5f, 0.5f);
		// The dialog is deactivated only after its tweens are added, so it is fully set up before
		// it is first shown.
		obj.SetActive(false);
		return dialog;
	}

	static Localize.LocalizeData Text(UILabel label, string english, string french, string korean, string portuguese) {
		Localize.LocalizeData data = new Localize.LocalizeData();
		data.label = label;
		data.english = english;
		data.french = french;
		data.korean = korean;
		data.Portuguese = portuguese;
		// Every entry points at font index 1, the Korean font of the localize.font array.
		data.korean_font = 1;
		return data;
	}
}
