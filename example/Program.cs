// The start: does the Unity player's part. It runs the logo scene until it loads "Pulley", builds that
// scene, delivers the activity's focus message and runs a few frames, printing what the scripts logged
// and asked of the activity.
using System;
using System.Linq;
using UnityEngine;

Host.Reset();
Console.WriteLine("== Logo scene");
Scenes.BuildLogo();
while (Application.loadedLevelName != "Pulley")
	Host.Frame(0.033f);
Console.WriteLine("Logo scene ran " + Host.frameCount + " frames, " + Time.time.ToString("F2") + " s, and loaded Pulley");

Console.WriteLine("== Pulley");
Scenes.BuildPulley();
Host.SendMessage("ComScriptTarget", "onWindowFocusChanged", "true");
Host.Run(0.2f);
Transform cache = GameObject.Find("UnitCache").transform;
Console.WriteLine("GameMgr.instance.loaded: " + GameMgr.instance.loaded);
Console.WriteLine("track units pooled under UnitCache: " + cache.childCount);
foreach (Style style in StyleParser.Instance().styleList)
	foreach (UnitVO unit in BarrierParser.Instance().unitVOList)
		if (cache.Find(style.id + "x" + unit.id + "0") != null)
			Console.WriteLine("  style " + style.id + ", unit " + unit.id + ": template and "
				+ Enumerable.Range(1, 40).Count(i => cache.Find(style.id + "x" + unit.id + i) != null) + " copies");
Console.WriteLine("game state: " + GameMgr.instance.GetGameState() + ", view: " + GameUICtl.mCoverView);
Console.WriteLine("the scripts logged " + Debug.mLines.Count + " lines and called the activity " + AndroidJavaObject.mCalls.Count + " times: " + string.Join("; ", AndroidJavaObject.mCalls));
