/*
 * Checks how the game scene reacts to the back key, touches, editor mouse events, window focus,
 * app pause and score timing, and which activity calls it makes for ads and invites. Tap is a
 * GamePlayCtl that records each OnClick before handing it on. Tapped puts Tap in place of the
 * scene's own GamePlayCtl and runs AwakeInit on it and on GameInputHandler, so both are set up
 * against the new component. Most tests call StartPulley first. A few only build the scene, to
 * check what happens before it has had the focus.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UIView;

public class GameSceneTests : SceneTest
{
	class Tap : GamePlayCtl
	{
		/// <summary>
		/// Each entry is "x,y:phase" as OnClick received it.
		/// </summary>
		public List<string> mGot = new List<string>();

		public override bool OnClick(Vector2 at, int phase)
		{
			mGot.Add(at.x + "," + at.y + ":" + phase);
			return base.OnClick(at, phase);
		}
	}

	static GameMgr Mgr { get { return GameMgr.instance; } }

	static GameObject PausePanel { get { return Scenes.Get<GameUICtl>("GameUICtl").mPausePanel; } }

	static float PlayerY { get { return PlayerController.instance.transform.localPosition.y; } }

	static void Focus(string focus) { Host.SendMessage("ComScriptTarget", "onWindowFocusChanged", focus); }

	static Tap Tapped()
	{
		StartPulley();
		GameObject target = GameObject.Find("ComScriptTarget");
		Object.Destroy(target.GetComponent(typeof(GamePlayCtl)));
		Tap tap = Scenes.Add<Tap>(target);
		tap.AwakeInit();
		((GameInputHandler)target.GetComponent(typeof(GameInputHandler))).AwakeInit();
		return tap;
	}

	/// <summary>
	/// Puts one touch at (100, 80) and runs one frame of span seconds, so the touch is read in that
	/// frame.
	/// </summary>
	static void Touch(TouchPhase phase, float span = 0.02f)
	{
		Host.Touch(new Vector2(100, 80), phase);
		Host.Frame(span);
	}

	[Fact]
	public void BackPausesAndResumes()
	{
		StartPulley();
		Mgr.gameState = GameState.Running;
		// Back while Running pauses and stops time. A second Back resumes, and Back during Start
		// also pauses.
		Back();
		Assert.Equal(GameState.Paused, Mgr.gameState);
		Assert.True(PausePanel.active);
		Assert.Equal(0, Time.timeScale);
		Back();
		Assert.Equal(GameState.Running, Mgr.gameState);
		Assert.False(PausePanel.active);
		Mgr.gameState = GameState.Start;
		Back();
		Assert.Equal(GameState.Paused, Mgr.gameState);
	}

	[Theory]
	[InlineData(CoverViewStore, CoverViewCover)]
	[InlineData(CoverViewRank, CoverViewCover)]
	[InlineData(CoverViewReqCoin, CoverViewStore)]
	[InlineData(CoverViewFb, CoverViewRank)]
	[InlineData(CoverViewFbLoading, CoverViewRank)]
	[InlineData(OverViewStore, OverViewIfo)]
	[InlineData(OverViewRank, OverViewIfo)]
	[InlineData(OverViewReqCoin, OverViewStore)]
	[InlineData(OverViewFb, OverViewIfo)]
	[InlineData(OverViewFbLoading, OverViewIfo)]
	public void BackClosesTheOpenPanel(UIView view, UIView next)
	{
		StartPulley();
		UIFacebookCtl fb = Scenes.Get<UIFacebookCtl>("UIFbCtl");
		// The view's value modulo 6 picks the panel, so a cover view and an over view with the
		// same offset share a panel. The null at offset 0 is not picked by these cases.
		GameObject panel = new[] { null, Scenes.Get<UIStoreCtl>("UIStoreCtl").mPanel.gameObject,
			Scenes.Get<UIRankBoardCtl>("UIRankCtl").mPanel.gameObject, Scenes.Get<UIShopCtl>("UIShopCtl").mPanel.gameObject,
			fb.UIFacobook, fb.submitObj }[(int)view % 6];
		panel.SetActiveRecursively(true);
		// Views from OverViewIfo on are game-over views, so the state is Dead; the others get
		// Cover.
		Mgr.gameState = view >= OverViewIfo ? GameState.Dead : GameState.Cover;
		GameUICtl.mCoverView = view;
		Back();
		Host.Run(0.5f);
		Assert.Equal(next, GameUICtl.mOverView);
		Assert.False(panel.active);
		// Closing a panel makes no activity call.
		Assert.Empty(Calls);
	}

	[Fact]
	public void BackOnOverInfoGoesToMenuWhileBoardShows()
	{
		StartPulley();
		UIOverBoardCtl over = Scenes.Get<UIOverBoardCtl>("UIOverBoardCtl");
		Mgr.gameState = GameState.Dead;
		GameUICtl.mOverView = OverViewIfo;
		// Back on the info view does nothing until the over board is shown. After that, it goes to
		// the cover menu and the board hides within 0.5 s.
		Back();
		Assert.Equal(GameState.Dead, Mgr.gameState);
		over.ShowBoard(0);
		Back();
		Assert.Equal(GameState.Cover, Mgr.gameState);
		Assert.Equal(CoverViewCover, GameUICtl.mCoverView);
		Host.Run(0.5f);
		Assert.False(over.isOverBoardInShow());
	}

	[Fact]
	public void FirstTouchOrEditorMouseReachesOnClickYFlipped()
	{
		Tap tap = Tapped();
		// Only this first Ended touch reaches OnClick: the later Moved touch and the non-editor
		// mouse down are ignored. The y value is flipped as 480 minus y, so 200 becomes 280 and 80
		// becomes 400.
		Host.Touch(new Vector2(300, 200), TouchPhase.Ended);
		Touch(TouchPhase.Moved);
		Host.Mouse(new Vector3(100, 80), EventType.mouseDown);
		Host.Frame();
		Application.platform = RuntimePlatform.WindowsEditor;
		Touch(TouchPhase.Began);
		// In the editor, mouse down, drag and up arrive as phases 0, 1 and 3, while repaint and
		// the touch are not delivered.
		foreach (EventType type in new[] { EventType.mouseDown, EventType.mouseDrag, EventType.mouseUp, EventType.repaint }) {
			Host.Mouse(new Vector3(100, 80), type);
			Host.Frame();
		}
		Assert.Equal(new[] { "300,280:3", "100,400:0", "100,400:1", "100,400:3" }, tap.mGot);
	}

	[Fact]
	public void TouchStartsRunThenJumpsUntilLanding()
	{
		StartPulley();
		Mgr.gameState = GameState.Start;
		// A Moved touch does not start the run; a Began touch does.
		Touch(TouchPhase.Moved);
		Assert.Equal(GameState.Start, Mgr.gameState);
		Touch(TouchPhase.Began);
		Assert.Equal(GameState.Running, Mgr.gameState);
		Host.Frame();
		// The touch that starts the run does not also jump.
		Assert.Equal(0, PlayerY);
		Touch(TouchPhase.Began, 0.125f);
		Host.Run(0.375f, 0.125f);
		// Half a second after a jump, in steps of 0.125 s, the player is at 1.125.
		Assert.Equal(1.125f, PlayerY);
		// A touch while in the air adds no jump: 0.25 s later the player is back at 0.
		Touch(TouchPhase.Began, 0.125f);
		Host.Run(0.25f, 0.125f);
		Assert.Equal(0, PlayerY);
		Touch(TouchPhase.Began);
		Host.Frame();
		// Once landed, a touch jumps again.
		Assert.True(PlayerY > 0);
	}

	[Fact]
	public void JumpButtonJumps()
	{
		StartPulley();
		GameObject.Find("Button-jump").SendMessage("OnJumpClick");
		Host.Frame();
		Assert.True(PlayerY > 0);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, 0, true, true)]
	[InlineData(RuntimePlatform.WindowsEditor, 0, true, false)]
	[InlineData(RuntimePlatform.Android, 1, true, false)]
	[InlineData(RuntimePlatform.Android, 0, false, false)]
	public void AppPauseStopsLoadedRunAndQuits(RuntimePlatform platform, int flag, bool loaded, bool stops)
	{
		if (loaded)
			StartPulley();
		else
			Scenes.BuildPulley();
		Mgr.gameState = GameState.Running;
		Application.platform = platform;
		PlayerPrefs.SetInt("onpause_or_onresume", flag);
		Host.Pause(true);
		Assert.Equal(stops ? GameState.Paused : GameState.Running, Mgr.gameState);
		Assert.Equal(stops, PausePanel.active);
		Assert.Equal(stops, Application.mQuit);
	}

	[Fact]
	public void FocusEntersGameAndShowsPauseLossPauses()
	{
		Scenes.BuildPulley();
		// The first focus marks the scene as loaded.
		Focus("true");
		Assert.True(Mgr.loaded);
		Mgr.gameState = GameState.Running;
		// Focus while running does not show the pause panel.
		Focus("true");
		Assert.False(PausePanel.active);
		Focus("false");
		Assert.Equal(GameState.Paused, Mgr.gameState);
		PausePanel.SetActiveRecursively(false);
		// Regaining the focus while paused shows the pause panel again after it was hidden.
		Focus("true");
		Assert.True(PausePanel.active);
	}

	[Fact]
	public void AdsMoreAndInvitesReachActivity()
	{
		Scenes.BuildPulley();
		GameProcsCtl.GameStartInitAd();
		GameProcsCtl.ShowAd();
		GameProcsCtl.EndShowAd();
		GameProcsCtl.GameOverShowInterstitial();
		GameProcsCtl.ShowMore();
		// HasNewMore gives false until the activity's answer is set to true.
		Assert.False(GameProcsCtl.HasNewMore());
		AndroidJavaObject.mAnswers["HasNewMore"] = true;
		Assert.True(GameProcsCtl.HasNewMore());
		GameProcsCtl.InviteFriends();
		Scenes.Get<UIFacebookCtl>("UIFbCtl").InviteFriends();
		// Each GameProcsCtl call, and the Facebook invite, becomes one activity call in the order
		// made.
		Assert.Equal(new[] { "InitAd()", "ShowAd()", "EndShowAd()", "ShowInterstitial()", "ShowMore()",
			"HasNewMore()", "HasNewMore()", "inviteFriends()", "inviteFriends()" }, Calls);
	}

	[Fact]
	public void ScoreGrowsWhileRunningTimesObjectivesPlusOne()
	{
		StartPulley();
		PlayerDataMgr.Instance().FinishObjective("a");
		PlayerDataMgr.Instance().FinishObjective("b");
		Mgr.gameState = GameState.Running;
		// With two objectives finished, one second of running scores 30, which is 10 times (2 +
		// 1).
		Host.Run(1, 0.25f);
		Assert.Equal(30, Mgr.GetScore());
		// No other state adds to the score.
		foreach (GameState state in new[] { GameState.Cover, GameState.Start, GameState.Paused, GameState.Dead }) {
			Mgr.gameState = state;
			Host.Run(1, 0.25f);
			Assert.Equal(30, Mgr.GetScore());
		}
	}
}
