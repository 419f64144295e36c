// Stand-in for the NGUI widgets the game's UI uses (UILabel, UISprite, UIGrid, TweenPosition): they keep
// their text, colour and sprite name, lay out and move their objects, and draw nothing.
using System;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 60;

	/// <summary>Lays the active children out in a column, in name order.</summary>
	public void Reposition()
	{
		Transform[] rows = transform.mChildren.Where(t => t.gameObject.active).OrderBy(t => t.name, StringComparer.Ordinal).ToArray();
		for (int i = 0; i < rows.Length; i++)
			rows[i].localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

/// <summary>Moves its object from "from" to "to" over its duration, then sends callWhenFinished.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;

	public void Update()
	{
		mFactor = Math.Min(1, mFactor + Time.deltaTime / duration);
		transform.localPosition = from + (to - from) * mFactor;
		if (mFactor < 1)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}
}
