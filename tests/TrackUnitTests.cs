/*
 * Builds unit pools from unit and style text files written to a temporary folder, which Resources
 * is pointed at. The constructor and Dispose both clear the static instance fields of
 * BarrierParser, StyleParser and UnitCacheMgr, so each test parses its own data. Dispose also
 * restores Resources.mRoot and deletes the folder. Pooled units sit under UnitCache, named style +
 * "x" + id + index, where index 0 is the template and 1 onwards are the copies.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrackUnitTests : SceneTest, IDisposable
{
	/// <summary>
	/// Keeps the previous data root so Dispose can put it back.
	/// </summary>
	readonly string mRoot = Resources.mRoot;
	readonly string mDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public TrackUnitTests() { Clear(); }

	public void Dispose()
	{
		Resources.mRoot = mRoot;
		Clear();
		if (Directory.Exists(mDir))
			Directory.Delete(mDir, true);
	}

	static void Clear()
	{
		foreach (Type t in new[] { typeof(BarrierParser), typeof(StyleParser), typeof(UnitCacheMgr) })
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Entity units a (one barrier), b, c, grid unit g (lanes l, r), a again; styles 7 and 101.</summary>
	void Build()
	{
		Directory.CreateDirectory(mDir);
		File.WriteAllText(Path.Combine(mDir, "units.txt"), "a;1;0;2,1,1;;1,1,1\nb;1;1;;;\nc;1;2;;;\ng;2;5;;l,r;\na;1;2;;;\n");
		File.WriteAllText(Path.Combine(mDir, "styles.txt"), "7;stone\n101;grid\n");
		Resources.mRoot = mDir;
		Scenes.BuildPulley("7", "101");
		Host.SendMessage("ComScriptTarget", "onWindowFocusChanged", "true");
	}

	UnitCacheMgr Pools()
	{
		Build();
		return UnitCacheMgr.Instance();
	}

	static Transform Cache { get { return GameObject.Find("UnitCache").transform; } }

	static Transform Unit(string name) { return Cache.Find(name); }

	static int Copies(string key)
	{
		int n = 0;
		// Counts copies from 1 up to the first gap, so the template at 0 is not counted.
		while (Unit(key + (n + 1)) != null)
			n++;
		return n;
	}

	[Fact]
	public void EnterGameBuildsATemplateAndParkedInactiveCopiesPerStyleAndId()
	{
		Build();
		Transform a = Unit("7xa0");
		// The template is parked at x = 1000, and copy k at 1000 + 10k, hidden.
		Assert.Equal(new Vector3(1000, 0, 0), a.position);
		Assert.NotNull(a.Find("bgUI/entityBgContainer/surface(Clone)"));
		Assert.NotNull(a.Find("edge(Clone)"));
		Assert.NotNull(a.Find("coinUI/coinContainer"));
		Transform cell = a.Find("barrierUI/barrierContainer");
		Assert.Equal(1, cell.childCount);
		Assert.Equal(new Vector3(0, 0, -1.5f), cell.Find("barrier(Clone)").position - a.position);
		for (int k = 1; k <= 32; k++) {
			Transform copy = Unit("7xa" + k);
			Assert.False(copy.gameObject.active || copy.Find("edge(Clone)").gameObject.active);
			Assert.Equal(1000 + 10 * k, copy.position.x);
		}
		Transform g = Unit("101xg0");
		// Grid units get lanes from gridContainer instead of an edge.
		Assert.Null(g.Find("edge(Clone)"));
		Transform lanes = g.Find("bgUI/gridContainer");
		Assert.Equal(2, lanes.childCount);
		Assert.Equal(-2, lanes.Find("grid(Clone)").position.x - g.position.x);
		Assert.Equal(59 + 62, Cache.childCount);
	}

	[Fact]
	public void PoolSizeFollowsTheQuotiety()
	{
		Build();
		Assert.Equal(new[] { 32, 16, 8, 2 }, new[] { "7xa", "7xb", "7xc", "101xg" }.Select(Copies));
	}

	[Fact]
	public void GridUnitsAreBuiltForTheGridStyleAloneAndOtherKeysAreLoggedAndGiveNone()
	{
		UnitCacheMgr m = Pools();
		Assert.NotNull(Unit("101xa0"));
		Assert.Null(Unit("7xg0"));
		// The grid unit exists only for style 101. Its first hand-out is copy 1, and any other
		// style logs the missing key and gives null.
		Assert.Equal("101xg1", m.GetUnit("g", "101").name);
		Assert.Null(m.GetUnit("g", "7"));
		Assert.Equal("unit key g not exist !", Debug.mLines.Last());
	}

	[Fact]
	public void GetUnitHandsOutIdleCopiesThatDestroyAndResetReturn()
	{
		UnitCacheMgr m = Pools();
		GameObject[] got = Enumerable.Range(0, 9).Select(i => m.GetUnit("c", "7")).ToArray();
		// The eight copies go out in order. The ninth request clones the template under UnitCache.
		Assert.Equal(new[] { "7xc1", "7xc8", "7xc0(Clone)" }, new[] { got[0].name, got[7].name, got[8].name });
		Assert.Same(Cache, got[8].transform.parent);
		Assert.DoesNotContain(got, u => u.active);
		m.ActiveAllUnit();
		Assert.DoesNotContain(got, u => !u.active);
		got[2].transform.parent = null;
		// Destroy hides a unit, puts it back under UnitCache and hands it out again next.
		m.Destroy(got[2]);
		Assert.False(got[2].active);
		Assert.Same(Cache, got[2].transform.parent);
		Assert.Same(got[2], m.GetUnit("c", "7"));
		// Reset makes every unit idle again, so the next request starts from copy 1.
		m.Reset();
		m.ActiveAllUnit();
		Assert.DoesNotContain(got, u => u.active);
		Assert.Same(got[0], m.GetUnit("c", "7"));
	}

	[Fact]
	public void ActiveUnitActivatesAllButTwentyQueuedAndOneAtLeast()
	{
		UnitCacheMgr m = Pools();
		GameObject[] got = Enumerable.Range(0, 25).Select(i => m.GetUnit("a", "7")).ToArray();
		foreach (int want in new[] { 5, 6, 7 }) {
			m.ActiveUnit();
			// The first call activates all but the last 20 of the 25 handed out, which is 5. Each
			// later call adds at least one more, keeping the active ones at the front.
			Assert.Equal(want, got.TakeWhile(u => u.active).Count());
			Assert.Equal(want, got.Count(u => u.active));
		}
	}

	[Fact]
	public void UnitGroupsTakeTheNextIndexAndAreGridByTheirUnit()
	{
		Build();
		UnitVO[] units = BarrierParser.Instance().unitVOList.Cast<UnitVO>().ToArray();
		// units[3] is the grid unit g, and units[0] is the entity unit a.
		UnitGroup first = Group(units[3], 0, 1);
		UnitGroup next = Group(units[0], 0, 1);
		Assert.Equal(first.index + 1, next.index);
		Assert.True(first.IsGrid());
		Assert.False(next.IsGrid());
	}

	static UnitGroup Group(UnitVO unit, float x, float y)
	{
		// Every group faces (1, 0) and takes the given point as its position.
		return new UnitGroup(new UnityScript.Lang.Array(), new Vector2(1, 0), new Vector2(x, y), unit, unit, "7");
	}

	[Fact]
	public void IsInGroupHoldsWithinTheSpanAndThreeDegreesOnEitherSide()
	{
		UnitGroup group = Group(null, 0, 1);
		foreach (float deg in new[] { 45, 92.9f, -92.9f, 93.1f, -93.1f, 180 }) {
			double r = deg * Math.PI / 180;
			// Directions within 93 degrees on either side count, so 92.9 is in while 93.1 and 180
			// are out.
			Assert.Equal(Math.Abs(deg) < 93, group.IsInGroup((float)Math.Cos(r), (float)Math.Sin(r)));
		}
	}

	[Fact]
	public void TheShippedDataBuildsItsPoolsUnderUnitCacheAtTheStart()
	{
		StartPulley();
		Assert.Equal(59 + 65, Cache.childCount);
		// With the shipped data, "1x4" gets no copies and the grid units get two each.
		Assert.Equal(new[] { 32, 16, 8, 0, 2, 2 }, new[] { "1x1", "1x2", "1x3", "1x4", "101x4", "101x5" }.Select(Copies));
	}
}
