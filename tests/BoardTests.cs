/*
 * Drives the leaderboard, logo, high-score banner and help screens of the game scene by sending
 * messages through Host, then checks names, positions, colours and active flags at set moments.
 * The helpers build a score list as JSON, find list rows by their padded names and read each row's
 * labels. List is the usual way in: it sets the shared cover view, starts the loading panel and
 * then delivers the list. Tests call StartPulley first, so the controllers the messages go to are
 * in the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using V = UIView;

public class BoardTests : SceneTest
{
	/// <summary>
	/// A name counts as shown when GameObject.Find returns an object for it; the tests treat a null
	/// result as hidden.
	/// </summary>
	static bool On(string name) => GameObject.Find(name) != null;
	static float X(GameObject o) => o.transform.localPosition.x;
	static AudioSource Music() => Scenes.Get<AudioSource>("LogoShower");
	static void Fb(string method, string arg = "") => Host.SendMessage("UIFbCtl", method, arg);
	/// <summary>
	/// Pads the index to nine digits, so Row(3) is "ItemFB000000003".
	/// </summary>
	static string Row(int i) => "ItemFB" + i.ToString("D9");
	/// <summary>
	/// Only the first 300 rows are looked for, so a longer list would be counted as 300.
	/// </summary>
	static int Rows() => Enumerable.Range(1, 300).Count(i => On(Row(i)));
	/// <summary>
	/// A missing row or label makes this throw instead of returning null.
	/// </summary>
	static UILabel L(string row, string name) => (UILabel)GameObject.Find(row).transform.Find("UILabel-" + name).GetComponent(typeof(UILabel));
	/// <summary>
	/// The index label carries its own dot. Row 30 of Json(30, ...) reads "30." + "n30" + "870",
	/// where 870 is 900 - 30.
	/// </summary>
	static string T(string row) => L(row, "index").text + L(row, "name").text + L(row, "score").text;

	/// <summary>
	/// Scores fall by one per row from 899. The id after '#' names the current player. For example,
	/// Json(2, "u2") is the list u1/899, u2/898 followed by "#u2".
	/// </summary>
	static string Json(int n, string me) => "{'data':[" + string.Join(",", Enumerable.Range(1, n).Select(i =>
		$"{{'user':{{'id':'u{i}','name':'n{i}'}},'score':{900 - i}}}")) + "]}#" + me;
	/// <summary>
	/// Reads and writes the static GameUICtl.mCoverView that the controllers switch on.
	/// </summary>
	static V View { get => GameUICtl.mCoverView; set => GameUICtl.mCoverView = value; }

	static void List(V from, int n, string me)
	{
		View = from;
		// The loading panel has to be up before the list arrives.
		Fb("SubmitStartLoading");
		Assert.True(On("loading"));
		Fb("UpdateScoreList", Json(n, me));
	}

	[Fact]
	public void LogoTicksAndPause()
	{
		Screen.width = 960;
		Scenes.BuildLogo();
		// Each entry means that at tick t, the texture named tex is drawn with alpha a, to three
		// decimals.
		var alphas = new (int t, string tex, float a)[] { (11, "line", .4f), (43, "logo", 15 / 29f),
			(54, "game", 9 / 17f), (70, "DShine", 9 / 17f), (82, "gameShine", 5 / 9f) };
		// One frame runs before the loop, and the music only plays from tick 2 on.
		Host.Frame(.033f);
		for (int t = 1; t < 125; t++) {
			// While paused for 6.6 s of frames, the music must not move on: its time is compared
			// to four decimals after ResumeLogoAnim.
			if (t == 20) {
				float at = Music().time;
				Host.Pause(true);
				Assert.False(Music().isPlaying);
				Host.Run(6.6f, .033f);
				Host.SendMessage("LogoShower", "ResumeLogoAnim", "");
				Assert.Equal(at, Music().time, 4);
			}
			Assert.Equal(t > 1, Music().isPlaying);
			Host.Frame(.033f);
			var g = GUI.mDrawn.ToDictionary(d => d.texture.name);
			// The line slides 85 per tick from -400 and stops at tick 9. At t = 5 its x is -400 +
			// 340 = -60.
			Assert.Equal(new Rect(-400 + 85 * Math.Min(t - 1, 8), 164, 400, 8), g["line"].rect);
			// No two-letter "D" texture is drawn before tick 12. After that the name counts up to
			// "D5" and stays there from tick 16.
			Assert.Equal(t < 12 ? null : "D" + Math.Min(t - 11, 5), g.Keys.FirstOrDefault(n => n.Length == 2 && n[0] == 'D'));
			foreach (var e in alphas.Where(e => e.t == t))
				Assert.Equal(e.a, g[e.tex].color.a, 3);
		}
		// No level is loaded after 124 ticks. One more frame loads "Pulley".
		Assert.Equal("", Application.loadedLevelName);
		Host.Frame(.033f);
		Assert.Equal("Pulley", Application.loadedLevelName);
	}

	[Fact]
	public void FbList()
	{
		StartPulley();
		List(V.OverViewFbLoading, 30, "u5");
		// Once the list arrives, the view is OverViewFb and Submit is gone. The player's row shows
		// "5." + "ME" + "895".
		Assert.Equal((V.OverViewFb, false, "5.ME895", 24 / 255f), (View, On("Submit"), T("ItemME"), L("ItemME", "score").color.r));
		Host.Run(0.7f);
		// After 0.7 s the panel has slid to x = 0.
		Assert.Equal(0, X(GameObject.Find("FacebookPanel")));
		// Only the first 25 of 30 rows are made, and ShowMore is offered.
		Assert.Equal((25, true), (Rows(), On("ShowMore")));
		// The first three ranks show a score red of 252/255 and later ranks 24/255. The player row
		// at rank 2 takes the first colour.
		Assert.Equal((252 / 255f, 24 / 255f), (L(Row(3), "score").color.r, L(Row(4), "score").color.r));
		Fb("AddFbItems");
		Assert.Equal((30, false, "30.n30870"), (Rows(), On("ShowMore"), T(Row(30))));
		// A new, shorter list replaces the old rows instead of adding to them.
		List(V.OverViewFbLoading, 2, "u2");
		Assert.Equal((2, 252 / 255f), (Rows(), L("ItemME", "score").color.r));
		List(V.OverViewFbLoading, 1, "u1");
		Assert.Equal(1, Rows());
		// With 31 rows, a single AddFbItems makes all six remaining rows.
		List(V.OverViewFbLoading, 31, "u1");
		Fb("AddFbItems");
		Assert.Equal((31, false, "31.n31869"), (Rows(), On("ShowMore"), T(Row(31))));
	}

	/// <summary>
	/// A loading panel opened from the cover returns to the rank panel; one opened from the
	/// game-over screen returns to the over board.
	/// </summary>
	[Theory]
	[InlineData(V.CoverViewFbLoading, "RankPanel", V.CoverViewRank)]
	[InlineData(V.OverViewFbLoading, "OverBoard", V.OverViewIfo)]
	public void FbBackToBoard(V from, string board, V back)
	{
		StartPulley();
		UIOverBoardCtl over = Scenes.Get<UIOverBoardCtl>("UIOverBoardCtl");
		over.ShowBoard(0);
		Scenes.Get<UIRankBoardCtl>("UIRankCtl").ShowRank();
		GameMgr.instance.gameState = board == "OverBoard" ? GameState.Dead : GameState.Cover;
		View = from;
		// A list that arrives without SubmitStartLoading opens no panel.
		Fb("UpdateScoreList", Json(3, "u1"));
		Assert.False(On("FacebookPanel"));
		List(from, 3, "u1");
		Host.Run(0.2f);
		Assert.True(On(board));
		Host.Run(0.5f);
		// The board is gone after 0.7 s, but the over board still counts as showing in the rank
		// case.
		Assert.Equal((false, board == "RankPanel"), (On(board), over.isOverBoardInShow()));
		Back();
		Assert.Equal(back, View);
		Host.Run(0.7f);
		Assert.False(On("FacebookPanel"));
		// After Back, the board slides back to x = 0.
		Assert.Equal(0, X(GameObject.Find(board)));
	}

	[Fact]
	public void FbFailureAndCancel()
	{
		StartPulley();
		// A null description fails through SubmitFail from the cover view. The other descriptions
		// end through EndShowLoading from the over view, and an empty one shows no sharefail
		// panel.
		foreach (string desc in new[] { null, "oops", "" }) {
			View = desc == null ? V.CoverViewFbLoading : V.OverViewFbLoading;
			Fb("SubmitStartLoading");
			Fb(desc == null ? "SubmitFail" : "EndShowLoading", desc);
			Assert.Equal(desc == null ? V.CoverViewRank : V.OverViewIfo, View);
			Assert.Equal(desc != "", On("sharefail") && !On("loading") && L("sharefail", "desc").text == (desc ?? ""));
			Host.Run(0.78f);
			// The sharefail panel is still up after 0.78 s.
			Assert.Equal(desc != "", On("sharefail"));
			Host.Run(0.04f);
			Assert.False(On("Submit"));
		}
		// After a cancel, a late SubmitFail or EndShowLoading must not bring Submit back.
		foreach (string cancel in new[] { "CancelSubmit", "CancelShare" }) {
			Fb("SubmitStartLoading");
			Fb(cancel);
			Fb("SubmitFail");
			Fb("EndShowLoading", "late");
			Assert.False(On("Submit"));
		}
	}

	[Fact]
	public void OverBoardPulses()
	{
		StartPulley();
		UIOverBoardCtl o = Scenes.Get<UIOverBoardCtl>("UIOverBoardCtl");
		Transform gain = o.UIOverBoard.transform.Find("GainAchivs"), label = o.UILabelRmulti.transform;
		// One objective is finished before the board is set up.
		PlayerDataMgr.Instance().FinishObjective("a");
		// Init is called with n values of 0, 3 and 1. For each, the cup sprite, the pulse count
		// and the multiplier texts follow n.
		foreach (int n in new[] { 0, 3, 1 }) {
			o.startGameInitMulti();
			o.Init(n);
			Assert.Equal(n > 0 ? "achivs_cup_comp achivscomp_" + n : "achivs_cup_uncomp ", Scenes.Get<UISprite>("Button-Achivs-cup").spriteName + " " + Scenes.Get<UISprite>("UILabel").spriteName);
			string seen = o.UILabelRmulti.text;
			int pulses = 0;
			for (int f = 1; f <= 250; f++) {
				float was = label.localScale.x;
				Host.Frame();
				// For n > 0, GainAchivs keeps its start x for the first 100 frames.
				Assert.True(n == 0 || f > 100 || gain.localPosition.x == 152.1484f);
				// A pulse is counted when the label's x scale reaches 48 from some other value.
				pulses += label.localScale.x == 48 && was != 48 ? 1 : 0;
				seen += seen.EndsWith(o.UILabelRmulti.text) ? "" : o.UILabelRmulti.text;
			}
			// The multiplier starts at "2" and goes up once per pulse, so n = 3 is seen as "2345".
			Assert.Equal((n, "2345".Substring(0, n + 1)), (pulses, seen));
			// After 250 frames, GainAchivs is hidden and back at its rest position whenever n > 0.
			Assert.False(n > 0 && (gain.gameObject.active || gain.localPosition != new Vector3(55.85938f, 16.29785f, -50)));
		}
	}

	[Fact]
	public void HighscoreBanner()
	{
		StartPulley();
		GameObject banner = Scenes.Get<UIHighscoreCtl>("UIHighscoreCtl").HighscoreObj;
		Host.SendMessage("UIHighscoreCtl", "PanelHighscoreShow", "");
		// The run times add up. The banner is at -272 after 0.1 s, centred at 1.9 s, at 454 at 2.4
		// and 2.9 s, and at -454 and hidden by 3.1 s.
		foreach (var (s, x) in new[] { (0.1f, -272), (1.8f, 0), (0.5f, 454), (0.5f, 454), (0.2f, -454) }) {
			Host.Run(s);
			Assert.Equal((x, x != -454), ((int)Math.Round(X(banner)), banner.active));
		}
	}

	[Fact]
	public void HelpSteps()
	{
		StartPulley();
		// A numeric step runs that many hundredths of a second instead of sending a message. Each
		// step lists the parts expected on screen afterwards.
		var steps = new[] { ("ShowHelp", "tilt leftdir-icon rightdir-icon title-icon phone"),
			("ShowHelpLeftDir", "tilt title-icon phone leftdir"), ("96", "tilt title-icon phone leftdir"), ("6", "tilt phone leftdir"),
			("EndShowHelpLeftDir", "tilt"), ("ShowHelpRightDir", "tilt phone rightdir"), ("EndShowHelpRightDir", "tilt"),
			("ShowHelpJump", "touch hand"), ("EndShowHelpJump", "") };
		// Distinct keeps the first-seen order, which is the order the expected strings are written
		// in.
		var parts = steps.SelectMany(s => s.Item2.Split(' ')).Distinct().ToArray();
		foreach (var (step, shown) in steps) {
			if (int.TryParse(step, out int ms))
				Host.Run(ms / 100f);
			else
				Host.SendMessage("UIHelpCtl", step, "");
			// A part counts as shown if either its own name or "UISprite-" plus the name is found.
			Assert.Equal(shown, string.Join(" ", parts.Where(n => On(n) || On("UISprite-" + n))));
		}
	}
}
