/*
 * Building the game scene attaches the input and process controllers, and Back on the cover makes
 * the activity call FinishApp.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void AndroidIosCtlSetsUpTheSceneAndBackOnTheCoverFinishesTheApp()
	{
		Scenes.BuildPulley();
		GameObject target = GameObject.Find("ComScriptTarget");
		Assert.NotNull(target.GetComponent(typeof(GameInputHandler)));
		Assert.NotNull(target.GetComponent(typeof(GameProcsCtl)));

		Back();
		Assert.Equal(new[] { "FinishApp()" }, Calls);
	}
}
