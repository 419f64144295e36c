using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, nothing saved and no activity calls.</summary>
public abstract class SceneTest
{
	protected SceneTest() { Host.Reset(); }

	protected static List<string> Calls { get { return AndroidJavaObject.mCalls; } }

	/// <summary>The game scene as the activity starts it: built, given the focus, one frame run.</summary>
	protected static void StartPulley()
	{
		Scenes.BuildPulley();
		Host.SendMessage("ComScriptTarget", "onWindowFocusChanged", "true");
		Host.Frame();
	}

	protected static void Back()
	{
		Host.Key(KeyCode.Escape);
		Host.Frame();
	}
}
