// The game's two scenes as the engine would load them from the scene files: the objects that the scripts
// look up, with their fields set before Awake and blank placeholder art.
using System;
using UnityEngine;

/// <summary>
/// Builds scene objects in code in place of scene files; the order in BuildPulley matters, since
/// later steps use GameObject.Find to look up objects and components that earlier steps made.
/// </summary>
public static class Scenes
{
	/// <summary>An object at the path under the parent (or the root), each missing step made.</summary>
	public static GameObject Make(string path, GameObject parent = null)
	{
		// Walks the path one name at a time, reusing a child that exists and creating only what is
		// missing; e.g. Make("a/b", p), where p already holds a, finds a and adds b under it.
		foreach (string name in path.Split('/')) {
			Transform found = parent == null ? null : parent.transform.Find(name);
			GameObject step = found == null ? new GameObject(name) : found.gameObject;
			// Only a newly made step is parented; a found child is never moved, and the first step
			// of a path with no parent stays at the root.
			if (parent != null && found == null)
				step.transform.parent = parent.transform;
			parent = step;
		}
		// Returns the last step, the object the whole path names.
		return parent;
	}

	public static T Add<T>(GameObject gameObject) where T : Component
	{
		return (T)gameObject.AddComponent(typeof(T));
	}

	public static T Add<T>(string path, GameObject parent = null) where T : Component
	{
		return Add<T>(Make(path, parent));
	}

	/// <summary>A script of a scene object: its fields are set, then the object wakes.</summary>
	public static T Script<T>(string name, string tag, Action<T> setUp) where T : Component
	{
		GameObject gameObject = new GameObject(name);
		// A null tag becomes "Untagged"; scripts that are looked up with FindGameObjectWithTag,
		// such as UIOverBoardCtl, are given their own name as tag.
		gameObject.tag = tag ?? "Untagged";
		// The object stays inactive while the script is added and set up, so the engine holds back
		// Awake until the fields are filled and the object is activated.
		gameObject.active = false;
		T script = Add<T>(gameObject);
		setUp(script);
		gameObject.active = true;
		return script;
	}

	/// <summary>The component of that type on the object of that name.</summary>
	public static T Get<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	static GUITexture Picture(string name, float width, float height)
	{
		GUITexture picture = Add<GUITexture>(name);
		// Blank placeholder art: the size is truncated to whole pixels, and the texture takes the
		// object's name.
		picture.texture = new Texture2D((int)width, (int)height) { name = name };
		// The inset starts at the object's origin and spans the full width and height.
		picture.pixelInset = new Rect(0, 0, width, height);
		return picture;
	}

	public static LogoShower BuildLogo()
	{
		return Script<LogoShower>("LogoShower", null, logo => {
			logo.mBg = Picture("bg", 480, 320);
			logo.mLine = Picture("line", 200, 4);
			logo.mLorraTiaD1 = Picture("D1", 64, 64);
			logo.mLorraTiaD2 = Picture("D2", 64, 64);
			logo.mLorraTiaD3 = Picture("D3", 64, 64);
			logo.mLorraTiaD4 = Picture("D4", 64, 64);
			logo.mLorraTiaD5 = Picture("D5", 64, 64);
			logo.mLorraTiaDShine = Picture("DShine", 80, 96);
			logo.mLorraTia = Picture("logo", 240, 60);
			logo.mLorraTiaShine = Picture("logoShine", 260, 80);
			logo.mGame = Picture("game", 160, 40);
			logo.mGameShine = Picture("gameShine", 180, 60);
			logo.mLogoMusic = new AudioClip { name = "logoMusic", length = 5 };
		});
	}

	static PanelMove Panel(string name, float startPos, float endPos, bool shown)
	{
		PanelMove panel = Add<PanelMove>(name);
		panel.mStartPos = startPos;
		panel.mEndPos = endPos;
		// The panel is placed at its start position before it is hidden, so a later MoveForward
		// slides it in from there; e.g. the over board starts at -800 and slides to 0.
		panel.ResetStartPos();
		panel.gameObject.SetActiveRecursively(shown);
		return panel;
	}

	/// <summary>A leaderboard row: its index, name and score labels.</summary>
	static GameObject Row(string name, GameObject parent)
	{
		GameObject row = Make(name, parent);
		foreach (string label in new[] { "UILabel-index", "UILabel-name", "UILabel-score" })
			Add<UILabel>(label, row);
		return row;
	}

	/// <summary>The game scene "Pulley", with prefabs for the given track styles. AndroidIosCtl is added last.</summary>
	public static void BuildPulley(params string[] styles)
	{
		// Root holder that Program searches by name for the pooled track units.
		Make("UnitCache");
		Script<ResMgr>("ResMgr", null, res => {
			// When no styles are given, as in Program's call, prefabs are made for styles "1" and
			// "101".
			foreach (string style in styles.Length == 0 ? new[] { "1", "101" } : styles) {
				GameObject prefabs = Make(style, res.gameObject);
				Make("edge", prefabs);
				Make("surface", prefabs);
				// Each style gets the children that ResMgr looks up as "style/edge",
				// "style/surface", "style/grid" and "style/barrier", with a sized box collider
				// under grid and bounds under barrier.
				Add<BoxCollider>("grid/trackGridBox", prefabs).size = new Vector3(2, 0.2f, 2);
				Add<Renderer>("barrier/barrierContent", prefabs).bounds = new Bounds(Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f));
			}
		});
		Script<GameMgr>("GameMgr", null, mgr => { });
		Script<PlayerController>("Player", null, player => { });
		Script<GameSoundMgr>("GameSoundMgr", null, sound => {
			sound.mButtonSound = new AudioClip { name = "button" };
			sound.mBuyAndUpgradeSound = new AudioClip { name = "buy" };
		});
		// Kept in a variable so that GameUICtl and the Facebook panel are handed the same over
		// board.
		UIOverBoardCtl over = Script<UIOverBoardCtl>("UIOverBoardCtl", "UIOverBoardCtl", board => {
			board.UIOverBoard = Panel("OverBoard", -800, 0, false);
			Add<UISprite>("board/AchivsShow/Button-Achivs-cup", board.UIOverBoard.gameObject);
			Add<UISprite>("GainAchivs/UILabel", board.UIOverBoard.gameObject);
			board.UILabelRmulti = Add<UILabel>("board/UILabel-Rmulti", board.UIOverBoard.gameObject);
			board.BtnShadowOverList = new[] { Make("board/shadow-restart", board.UIOverBoard.gameObject) };
		});
		Script<GameUICtl>("GameUICtl", "GameUICtl", ui => {
			ui.mPausePanel = Make("PausePanel");
			// The pause panel starts hidden; GameUICtl shows it on pause.
			ui.mPausePanel.active = false;
			ui.mGameToolUI = Make("GameToolUI");
			ui.mOverBoardCtl = over;
		});
		UIShopCtl shop = Script<UIShopCtl>("UIShopCtl", "UIShopCtl", s => {
			s.mPanel = Panel("ShopPanel", 800, 0, false);
			for (int i = 1; i <= 5; i++) {
				ShopBtnFunc button = Add<ShopBtnFunc>("Button-coin" + i, s.mPanel.gameObject);
				button.index = i;
			}
		});
		Script<UIStoreCtl>("UIStoreCtl", "UIStoreCtl", store => {
			store.mPanel = Panel("StorePanel", 800, 0, false);
			store.mCoinLabel = Add<UILabel>("UILabel-coin", store.mPanel.gameObject);
			store.mGoodsNumLabels = new UILabel[3];
			string[] ids = { "magnet", "shield", "boost" };
			// The goods labels follow the order of PlayerDataMgr's goods table, because
			// UIStoreCtl.UpdateOneGood reads index i of that list to fill label i.
			for (int i = 0; i < 3; i++) {
				store.mGoodsNumLabels[i] = Add<UILabel>("Button-goods" + i + "/UILabel-num", store.mPanel.gameObject);
				// The store button sits on the "Button-goodsN" parent that the label's path
				// created.
				GoodsBtnFunc button = Add<GoodsBtnFunc>(store.mGoodsNumLabels[i].transform.parent.gameObject);
				button.index = i;
				button.id = ids[i];
				button.mStoreCtl = store;
				button.mShopCtl = shop;
				// GameToolUI and GameUICtl must already exist here, so the store is built after
				// GameUICtl.
				GoodsIngameBtnFunc inGame = Add<GoodsIngameBtnFunc>("Button-" + ids[i], GameObject.Find("GameToolUI"));
				inGame.id = ids[i];
				inGame.mGameUICtl = Get<GameUICtl>("GameUICtl");
			}
		});
		UIRankBoardCtl rank = Script<UIRankBoardCtl>("UIRankCtl", "UIRankCtl", r => {
			r.mPanel = Panel("RankPanel", 800, 0, false);
			r.mAchivsList = new AchivsBtnComp[3];
			for (int i = 0; i < 3; i++) {
				r.mAchivsList[i] = Add<AchivsBtnComp>("Achivs" + i, r.mPanel.gameObject);
				// InitAchivs checks the ids "task0" to "task2" against finished objectives and
				// sets the sprite added below.
				r.mAchivsList[i].id = "task" + i;
				r.mAchivsList[i].mUiRankBoard = r;
				Add<UISprite>(r.mAchivsList[i].gameObject);
			}
		});
		Script<UIFacebookCtl>("UIFbCtl", "UIFbCtl", fb => {
			fb.PanelFacobook = Panel("FacebookPanel", 800, 0, false);
			fb.UIFacobook = fb.PanelFacobook.gameObject;
			fb.mFbGrid = Make("Grid", fb.UIFacobook);
			Add<UIGrid>(fb.mFbGrid);
			// Two sample rows sit in the grid; the player's own row sits beside the grid, on the
			// panel.
			fb.mFbItem0 = Row("ItemFB000000001", fb.mFbGrid);
			fb.mFbItemTemp = Row("ItemFB000000002", fb.mFbGrid);
			fb.mFbMEItem = Row("ItemME", fb.UIFacobook);
			fb.mShowMoreItem = Make("ShowMore", fb.UIFacobook);
			fb.mInvis = new[] { Make("shadow-invite", fb.UIFacobook) };
			fb.mUIOverBoardCtl = over;
			fb.mRankBoardCtl = rank;
			fb.submitObj = Make("Submit");
			Make("loading", fb.submitObj);
			Add<UILabel>("sharefail/UILabel-desc", fb.submitObj);
			// Submit is built at the root with its loading and share-failure parts, then hidden.
			fb.submitObj.SetActiveRecursively(false);
		});
		Script<UIHighscoreCtl>("UIHighscoreCtl", null, high => {
			high.PanelHighScore = Panel("HighscoreBanner", -454, 0, false);
			high.HighscoreObj = high.PanelHighScore.gameObject;
		});
		Script<UIHelpCtl>("UIHelpCtl", null, help => {
			help.mHelpObj = Make("Help");
			foreach (string part in new[] { "leftdir", "rightdir", "leftdir-icon", "rightdir-icon", "title-icon", "phone" })
				Make("Anchor/Panel/tilt/UISprite-" + part, help.mHelpObj);
			Make("Anchor/Panel/touch/UISprite-hand", help.mHelpObj);
			help.mHelpObj.SetActiveRecursively(false);
		});
		// Named to match the object that Program sends the activity's focus message to.
		Script<GamePlayCtl>("ComScriptTarget", null, play => { });
		Add<ClickjumpBtnFunc>("Button-jump");
		// Goes on that same object once all the other objects exist.
		Add<AndroidIosCtl>(GameObject.Find("ComScriptTarget"));
	}
}
