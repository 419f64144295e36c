/*
 * Checks buying goods, the coin shop, in-game boosts, objectives, analytics calls and the
 * score-sharing screenshot. Data makes a new PlayerDataMgr each time and reads the saved
 * PlayerPrefs, so values carry over between instances. OpenStore starts the scene, sets the state
 * and view, and shows the store panel. Share points persistentDataPath at a new temporary folder,
 * runs one second of play, finishes an objective and calls ViewScore. It returns the PNG bytes, or
 * null when no file was written, and deletes the folder either way.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	static string mShared;

	static PlayerDataMgr Data { get { return new PlayerDataMgr(); } }

	static int Num(int i) { return ((GoodsVO)Data.GetGoodsList()[i]).num; }

	static void Click(string name, string method) { GameObject.Find(name).SendMessage(method); }

	static string Sound() { return Scenes.Get<AudioSource>("GameSoundMgr").clip.name; }

	/// <summary>
	/// Reads a big-endian 32-bit value, as PNG stores its numbers. Width and height sit at bytes 16
	/// and 20. The chunk after IHDR has its length at 33 and its data at 41.
	/// </summary>
	static int BE(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

	static UIStoreCtl OpenStore(GameState state, UIView view)
	{
		StartPulley();
		GameMgr.instance.gameState = state;
		GameUICtl.mCoverView = view;
		UIStoreCtl store = Scenes.Get<UIStoreCtl>("UIStoreCtl");
		store.mPanel.gameObject.SetActiveRecursively(true);
		return store;
	}

	static byte[] Share(bool blocked)
	{
		string dir = Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		StartPulley();
		GameMgr.instance.gameState = GameState.Running;
		Host.Run(1, 0.25f);
		Data.FinishObjective("task0");
		string png = Path.Combine(dir, "xrunner", "xrunner.png");
		mShared = "shareScore(" + png + "######20)";
		try {
			if (blocked)
				File.WriteAllText(Path.Combine(dir, "xrunner"), "");
			GameProcsCtl.ViewScore();
			return File.Exists(png) ? File.ReadAllBytes(png) : null;
		} finally {
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void BuyTakesThePriceAndReports()
	{
		UIStoreCtl store = OpenStore(GameState.Cover, UIView.CoverViewStore);
		Data.AddCoin(1000);
		Click("Button-goods1", "OnGoodsClick");
		// With 1000 coins, goods1 costs 800, leaving 200. Its count label shows 1, and goods with
		// none show an empty label.
		Assert.Equal(new[] { "200", "", "1", "" }, new[] { store.mCoinLabel }.Concat(store.mGoodsNumLabels).Select(l => l.text));
		Assert.Equal("buy", Sound());
		Assert.Equal(new[] { "StoreItem(1, Shield)" }, Calls);
		Assert.Equal(new[] { 200, 1 }, new[] { Data.GetCoin(), Num(1) });
	}

	[Theory]
	[InlineData(GameState.Cover, UIView.CoverViewStore, UIView.CoverViewReqCoin)]
	[InlineData(GameState.Dead, UIView.OverViewStore, UIView.OverViewReqCoin)]
	public void WithoutCoinsTheShopOpensAndBackReturns(GameState state, UIView storeView, UIView shopView)
	{
		UIStoreCtl store = OpenStore(state, storeView);
		// 1199 coins are not enough for goods2: nothing is taken, the coin-request shop opens, and
		// Back returns to the store.
		Data.AddCoin(1199);
		Click("Button-goods2", "OnGoodsClick");
		Assert.Equal(new[] { 1199, 0 }, new[] { Data.GetCoin(), Num(2) });
		Assert.Equal("button", Sound());
		Assert.Equal(shopView, GameUICtl.mCoverView);
		Assert.NotNull(GameObject.Find("ShopPanel"));
		Back();
		Host.Run(0.3f);
		Assert.Equal(storeView, GameUICtl.mCoverView);
		Assert.Null(GameObject.Find("ShopPanel"));
		Assert.True(store.mPanel.active);
		Assert.Empty(Calls);
	}

	[Fact]
	public void PriceCheck()
	{
		// The magnet costs 500. 499 coins fail, 500 buy one, and 500 more buy a second. The rocket
		// is not bought with 9000.
		var cases = new (string id, int coins, bool bought, int left, int num)[] {
			("magnet", 499, false, 499, 0), ("magnet", 500, true, 0, 1), ("magnet", 500, true, 0, 2),
			("rocket", 9000, false, 9000, 0) };
		foreach (var c in cases) {
			PlayerPrefs.SetInt("coin", c.coins);
			Assert.Equal(c.bought, Data.BuyGoods(c.id));
			Assert.Equal(new[] { c.left, c.num }, new[] { Data.GetCoin(), PlayerPrefs.GetInt("goods_" + c.id) });
		}
	}

	[Fact]
	public void CoinShop()
	{
		StartPulley();
		Scenes.Get<UIShopCtl>("UIShopCtl").PanelShopShow();
		Click("Button-coin3", "OnBuyCoinClick");
		// Buying coins only calls the activity and adds none; OnBuyTest adds 50000 directly.
		Assert.Equal(new[] { "buyItem(2)" }, Calls);
		Assert.Equal(0, Data.GetCoin());
		Click("Button-coin5", "OnBuyTest");
		Assert.Equal(50000, Data.GetCoin());
	}

	[Theory]
	[InlineData(GameState.Running, 2, 1, 20)]
	[InlineData(GameState.Running, 0, 0, 10)]
	[InlineData(GameState.Start, 2, 2, 10)]
	public void BoostOnlyWhileRunning(GameState state, int owned, int left, int score)
	{
		StartPulley();
		PlayerPrefs.SetInt("goods_shield", owned);
		GameMgr.instance.gameState = state;
		Click("Button-shield", "OnGoodsIngameClick");
		Assert.Equal(state != GameState.Running, GameObject.Find("GameToolUI") != null);
		Assert.Equal(left, Num(1));
		GameMgr.instance.gameState = GameState.Running;
		Host.Run(1, 0.25f);
		Assert.Equal(score, GameMgr.instance.GetScore());
	}

	[Fact]
	public void AchievementShowsAndCounts()
	{
		StartPulley();
		Scenes.Get<UIRankBoardCtl>("UIRankCtl").ShowRank();
		Click("Achivs1", "compAchivs");
		Click("Achivs1", "compAchivs");
		// Two clicks mark Achivs1 once, and the multiplier label then reads "2".
		Assert.Equal(new[] { "achivs_uncomp", "achivs_comp", "achivs_uncomp" },
			Enumerable.Range(0, 3).Select(i => Scenes.Get<UISprite>("Achivs" + i).spriteName));
		UIOverBoardCtl over = Scenes.Get<UIOverBoardCtl>("UIOverBoardCtl");
		over.startGameInitMulti();
		Assert.Equal("2", over.UILabelRmulti.text);
	}

	[Fact]
	public void ObjectivesCountOnceByWholeId()
	{
		// Repeating "task1" counts once, and "task10" does not make "task" finished.
		foreach (string id in new[] { "task10", "task1", "task1" })
			Data.FinishObjective(id);
		Assert.Equal(2, Data.GetFinishedObjectiveCount());
		Assert.False(Data.IsObjectiveFinished("task"));
	}

	[Fact]
	public void Analytics()
	{
		// StoreUpgrade reports the saved upgrade level, 3, alongside the given 2.
		PlayerPrefs.SetInt("upgrade_boost", 3);
		FlurryMgr.StoreUpgrade(2);
		FlurryMgr.TaskComp("4", "Runner");
		FlurryMgr.DisRecord("1500");
		FlurryMgr.ScoreRecord("9000");
		FlurryMgr.FBShare("9000", "1500");
		Assert.Equal(new[] { "StoreUpgrade(2, 3, Longer speed boost)", "TaskComp(4, Runner)", "DisRecord(1500)",
			"ScoreRecord(9000)", "FBShare(9000, 1500)" }, Calls);
	}

	[Theory]
	[InlineData(800, 480, 400, 240)]
	[InlineData(300, 500, 240, 400)]
	public void ShareWritesTheScaledPng(int w, int h, int pw, int ph)
	{
		Screen.width = w;
		Screen.height = h;
		// Red goes from 0 to 1 from left to right, and green from 0 to 1 from the first screen row
		// to the last.
		Screen.mPixels = Enumerable.Range(0, w * h).Select(i => new Color(i % w / (w - 1f), i / w / (h - 1f), 0)).ToArray();
		byte[] png = Share(false);
		Assert.Equal(new[] { "showLoading()", mShared }, Calls);
		Assert.Equal(new[] { pw, ph }, new[] { BE(png, 16), BE(png, 20) });
		MemoryStream raw = new MemoryStream();
		new ZLibStream(new MemoryStream(png, 41, BE(png, 33)), CompressionMode.Decompress).CopyTo(raw);
		byte[] p = raw.ToArray();
		// Each decoded row is a filter byte followed by 4 RGBA bytes per pixel.
		int row = 1 + pw * 4, last = (ph - 1) * row;
		// The PNG's first row comes from the last screen row, so its left pixel is green and its
		// right pixel yellow, while the bottom-left pixel is black.
		Assert.Equal(new byte[] { 0, 255, 0, 255, 255, 255, 0, 255, 0, 0, 0, 255 },
			p[1..5].Concat(p[(row - 4)..row]).Concat(p[(last + 1)..(last + 5)]));
	}

	[Fact]
	public void ShareRunsWhenScreenshotFails()
	{
		Assert.Null(Share(true));
		// A failed screenshot hides the loading panel and shares anyway.
		Assert.Equal(new[] { "showLoading()", "hideLoading()", mShared }, Calls);
	}

	[Fact]
	public void ResizeIsBilinear()
	{
		Texture2D source = new Texture2D(3, 2);
		source.SetPixels(new[] { 0f, 1, 0, 1, 0, 1 }.Select(v => new Color(v, v, v)).ToArray());
		Texture2D made = TextureUtil.resizeTexture(source, 5, 3, 1);
		// 3×2 grows to 5×3 by linear blending: the top row 0,1,0 becomes 0,.5,1,.5,0, and the
		// middle row averages the two source rows to .5.
		Assert.Equal(new[] { 0, .5f, 1, .5f, 0, .5f, .5f, .5f, .5f, .5f, 1, .5f, 0, .5f, 1 }, made.GetPixels().Select(c => c.r));
	}
}
