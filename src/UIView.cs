using System;
/// <summary>
/// The panel that has the back key: the CoverView* values over the cover, the OverView* values over the
/// game-over board.
/// </summary>
[Serializable]
public enum UIView {
	CoverViewCover,
	CoverViewStore,
	CoverViewRank,
	CoverViewReqCoin,
	CoverViewFb,
	CoverViewFbLoading,
	OverViewIfo,
	OverViewStore,
	OverViewRank,
	OverViewReqCoin,
	OverViewFb,
	OverViewFbLoading
}
