/*
 * Builds small scripts straight into an empty scene and checks them one at a time: button show and
 * hide helpers, number width, a sprite-sheet animation, the CommonFunctions lookups and
 * conversions, and some test scripts. Field reads a private GameObject field by reflection.
 * Closest wraps objects in the ArrayList that FindClosestGameObject takes, and At places a named
 * object at a given x. Messages and Host frames drive the scripts, just as in the full scene.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SmallScriptTests : SceneTest
{
	static GameObject Field(object owner, string name)
	{
		// Only non-public instance fields are searched; a missing field makes this throw.
		return (GameObject)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	static GameObject Closest(float x, params GameObject[] objects)
	{
		return CommonFunctions.FindClosestGameObject(new Vector3(x, 0), new ArrayList(objects));
	}

	static GameObject At(float x)
	{
		GameObject at = Scenes.Make("o");
		// The object sits at z = 1 while the query point is at z = 0, so every candidate carries
		// the same z offset.
		at.transform.position = new Vector3(x, 0, 1);
		return at;
	}

	[Fact]
	public void ButtonHelpersShowAndHide()
	{
		// glow is a child of shadow, so hiding shadow hides both, and ShowShadow has to bring back
		// the child as well.
		GameObject shadow = Scenes.Make("shadow"), glow = Scenes.Make("glow", shadow);
		shadow.SetActiveRecursively(false);
		GameObject btn = Scenes.Script<BtnClickShow>("btn", null, b => b.click_shadow = shadow).gameObject;
		btn.SendMessage("ShowShadow");
		Assert.True(shadow.active && glow.active);
		btn.SendMessage("EndShowShadow");
		Assert.False(shadow.active || glow.active);

		GameObject anim = Scenes.Make("anim"), zi = Scenes.Make("zi");
		GameObject main = Scenes.Script<MainBtnAnimctl>("main", null, m => { m.mAnim = anim; m.zi = zi; }).gameObject;
		main.SendMessage("ShowBtnAnim");
		Assert.True(anim.active && !zi.active);
		main.SendMessage("EndShowBtnAnim");
		Assert.True(!anim.active && zi.active);

		// b, named "c", is a child of a, so InitCoverInvis hides it with a while s stays visible.
		GameObject a = Scenes.Make("a"), b = Scenes.Make("c", a), s = Scenes.Make("s");
		GameObject init = Scenes.Script<InitInvisObj>("init", null, i => {
			i.mInitCoverInvisObj = new[] { zi, a };
			i.mInitGameStartInvisObj = new[] { s };
		}).gameObject;
		init.SendMessage("InitCoverInvis");
		Assert.Equal(new[] { false, false, false, true }, new[] { zi.active, a.active, b.active, s.active });
		init.SendMessage("InitGameStartInvis");
		Assert.False(s.active);
	}

	/// <summary>
	/// Digit widths are scaled by size over charNormalSize and the result is truncated. For 0, that
	/// is 10 × 10/20 = 5. For 108, the digits give 13 + 10 + 34 = 57, and 57 × 15/20 = 42.75, which
	/// truncates to 42.
	/// </summary>
	[Theory]
	[InlineData(0, 10, 5)]
	[InlineData(108, 15, 42)]
	public void NumWidthAddsScaledDigits(int num, int size, int width)
	{
		CalcNumWidth calc = Scenes.Add<CalcNumWidth>("calc");
		calc.charNormalSize = 20;
		calc.charWidth = new[] { 10, 13, 16, 19, 22, 25, 28, 31, 34, 37 };
		Assert.Equal(width, calc.GetNumWidth(num, size));
	}

	[Fact]
	public void PngAnimationShowsTheCellOfTheTime()
	{
		// A 4×4 sheet at 4 fps starts at column 1, row 2 and loops over 6 cells.
		PNGAnimationScript png = Scenes.Script<PNGAnimationScript>("sprite", null, p => {
			p.colCount = p.rowCount = p.fps = 4;
			p.initColNumber = 1; p.initRowNumber = 2; p.totalCells = 6;
		});
		Material mat = Scenes.Add<Renderer>(png.gameObject).material;
		// The run times add up to 0.25, 1 and 1.5 s, which are frames 1, 4 and 6. Frame 6 wraps
		// back to the start cell (.25, .25), and the scale stays one quarter of the 4×4 grid.
		foreach (float[] c in new[] { new[] { 1, .5f, .25f }, new[] { 3, .25f, 0 }, new[] { 2, .25f, .25f } }) {
			Host.Run(c[0] * .25f, .25f);
			Vector2 at = mat.GetTextureOffset("_MainTex"), size = mat.GetTextureScale("_MainTex");
			Assert.Equal(new[] { c[1], c[2], .25f, .25f }, new[] { at.x, at.y, size.x, size.y });
		}
	}

	[Fact]
	public void CommonFunctionsFindByTag()
	{
		GameObject a = Scenes.Make("a"), b = Scenes.Make("b"), c = Scenes.Make("c");
		a.tag = b.tag = "Coin";
		c.tag = "Label";
		UILabel label = Scenes.Add<UILabel>(c);
		// Objects come back in the order they were made, and an unknown tag gives an empty list.
		Assert.Equal(new object[] { a, b }, CommonFunctions.GetGameObjectALByTag("Coin").ToArray());
		Assert.Empty(CommonFunctions.GetGameObjectALByTag("None"));
		Assert.Same(a, CommonFunctions.GetGameObjectByTag("Coin"));
		Assert.Same(label, CommonFunctions.GetComponentByTag("Label", "UILabel"));
		// A tag whose object lacks the named component, or an unknown tag, gives null.
		Assert.Null(CommonFunctions.GetComponentByTag("Label", "UISprite"));
		Assert.Null(CommonFunctions.GetComponentByTag("None", "UILabel"));
	}

	[Fact]
	public void ClosestIsNullForNoneAndTheFirstOnATie()
	{
		// l and r are both 1 from x = 0. The one listed first wins, and an empty list gives null.
		GameObject l = At(-1), r = At(1), far = At(5);
		Assert.Null(Closest(0));
		Assert.Same(l, Closest(0, far, l, r));
		Assert.Same(r, Closest(0, far, r, l));
		Assert.Same(far, Closest(4, l, r, far));
	}

	[Fact]
	public void HitTestPhasesScreenPositionAndAngles()
	{
		GUITexture tex = Scenes.Add<GUITexture>("tex");
		tex.pixelInset = new Rect(10, 10, 50, 20);
		// The hit test uses pixelInset: (20, 25) lies inside x 10–60 and y 10–30, while x = 70
		// does not.
		Assert.True(CommonFunctions.GUITextureHitTest(tex, new Vector3(20, 25)));
		Assert.False(CommonFunctions.GUITextureHitTest(tex, new Vector3(70, 25)));

		EventType[] mouse = { EventType.mouseDown, EventType.mouseDrag, EventType.mouseUp, EventType.repaint };
		// Mouse down, drag and up map to phases 0, 1 and 3, and repaint also gives 0.
		Assert.Equal(new[] { 0, 1, 3, 0 }, mouse.Select(CommonFunctions.WindowsPhaseToTouchPhase));

		Vector3 world = new Vector3(110, 60, 7);
		// Without a main camera, the result is zero.
		Assert.Equal(Vector3.zero, (Vector3)CommonFunctions.WorldToScreenPosition(world));
		GameObject cam = Scenes.Make("cam");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(100, 50, 0);
		Scenes.Add<Camera>(cam);
		Assert.Equal(new Vector3(410, 230), (Vector3)CommonFunctions.WorldToScreenPosition(world));

		// Angles above 180 have 360 taken off, so 270 gives -90 and 181 gives -179; 180 and 90
		// stay as they are.
		Assert.Equal(new[] { -90f, -179, 180, 90 }, new[] { 270f, 181, 180, 90 }.Select(CommonFunctions.GetConvertedAngle));
	}

	[Fact]
	public void ExperimentScriptsRunInAScene()
	{
		// The camera has a parent, so the dynamic object's parent can be compared with it.
		GameObject cam = Scenes.Make("rig/cam");
		cam.tag = "MainCamera";
		Scenes.Add<Camera>(cam);
		Test test = Scenes.Add<Test>("test");
		Animation anim = Scenes.Script<TestAnimation>("anim", null, a => Scenes.Add<Animation>(a.gameObject).mClips.Add("run")).animation;
		TestClass tc = Scenes.Add<TestClass>("tc");
		Scenes.Add<TestClick>("button");
		Scenes.Add<TestDynamicObject>("dyn");
		Material[] mats = { new Material { name = "m0" }, new Material { name = "m1" } };
		Scenes.Script<ITweenTest>("tween", null, t => Scenes.Add<Renderer>(t.gameObject).materials = mats);
		Host.Frame();
		Test.TestString();
		test.OnDrawGizmos();
		GameObject.Find("button").SendMessage("OnClick");
		// The log has to show awake, the inner call, the counts and the click in exactly this
		// order.
		Assert.Equal(new[] { "TestClass awake ...", "TestClassInner say hi ..", "1", "create object", "1", "2", "3", "4", "5", "click :button" }, Debug.mLines);
		Assert.NotNull(tc.testClassInner);
		Assert.Equal("run", anim.mPlaying);
		Assert.Same(cam.transform.parent, GameObject.Find("dy object").transform.parent);
		Ray ray = Assert.Single(Gizmos.mRays);
		Assert.Equal("(0.0, 0.5, 0.0) (0.0, 0.0, 100.0)", ray.origin + " " + ray.direction);

		Host.Run(2.9f);
		// The tween keeps both materials opaque at 2.9 s and has faded them out by 3.1 s.
		Assert.All(mats, m => Assert.Equal(1, m.color.a));
		Host.Run(.2f);
		Assert.All(mats, m => Assert.Equal(0, m.color.a));
	}

	[Fact]
	public void KeyMovesTheRigidbodyCube()
	{
		TestActiveWithCollider t = Scenes.Add<TestActiveWithCollider>("t");
		// The private objects exist only after the first frame.
		Host.Frame();
		GameObject cube = Field(t, "cube"), rigCube = Field(t, "cubeWithRigidbody");
		Transform one = Field(t, "container1").transform, two = Field(t, "container2").transform;
		Assert.Equal(new[] { 10f, -10 }, new[] { one.position.x, two.position.x });
		Assert.True(cube.transform.parent == one && rigCube.transform.parent == one);
		// Each Space moves only the rigidbody cube to the other container, and it ends at world
		// position zero.
		foreach (Transform want in new[] { two, one }) {
			Host.Key(KeyCode.Space);
			Host.Frame();
			Assert.True(rigCube.transform.parent == want && cube.transform.parent == one);
			Assert.Equal(Vector3.zero, rigCube.transform.position);
		}
	}
}
