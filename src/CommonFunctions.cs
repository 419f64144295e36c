/*
 * Static helpers that find tagged scene objects, pick the nearest object, and convert mouse
 * events, world points and angles into the forms the input and GUI code use.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CommonFunctions
{

  public CommonFunctions()
  {
  }

  public static ArrayList GetGameObjectALByTag(string tag)
  {
    GameObject[] gameObjectsWithTag = null;
    gameObjectsWithTag = GameObject.FindGameObjectsWithTag(tag);
    return new ArrayList(gameObjectsWithTag);
  }

  public static GameObject GetGameObjectByTag(string tag)
  {
    return GameObject.FindWithTag(tag);
  }

  /// <summary>
  /// Returns null when no object has the tag or that object lacks a component of that name.
  /// </summary>
  public static Component GetComponentByTag(string tag, string componentName)
  {
    GameObject gameObject = GameObject.FindWithTag(tag);
    if (gameObject != null)
    {
      Component component = gameObject.GetComponent(componentName);
      if (component != null)
        return component;
    }
    return null;
  }

  public static bool GUITextureHitTest(GUITexture texture, Vector3 position)
  {
    return texture.HitTest(position);
  }

  /// <summary>
  /// Returns null for an empty list; on equal distances the earlier entry wins because the
  /// comparison is strict; every entry must be a GameObject.
  /// </summary>
  public static GameObject FindClosestGameObject(Vector3 pos, ArrayList obj)
  {
    GameObject closest = null;
    float minDistance = float.PositiveInfinity;
    foreach (GameObject candidate in obj)
    {
      float distance = Vector3.Distance(candidate.transform.position, pos);
      if (distance < minDistance)
      {
        minDistance = distance;
        closest = candidate;
      }
    }
    return closest;
  }

  /// <summary>
  /// Follows Unity's TouchPhase numbering: down is Began (0), drag is Moved (1), up is Ended (3),
  /// and any other event type yields 0.
  /// </summary>
  public static int WindowsPhaseToTouchPhase(EventType windowsPhase)
  {
    int phase = 0;
    if (windowsPhase == EventType.mouseDown)
      phase = 0;
    else if (windowsPhase == EventType.mouseDrag)
      phase = 1;
    else if (windowsPhase == EventType.mouseUp)
      phase = 3;
    return phase;
  }

  /// <summary>
  /// Flips y so the origin is top-left, as GUI coordinates expect; without a main camera it returns
  /// (0,0).
  /// </summary>
  public static Vector2 WorldToScreenPosition(Vector3 worldPosition)
  {
    Vector2 screenPosition = new Vector2();
    if (Camera.main)
    {
      Vector3 screenPoint = Camera.main.WorldToScreenPoint(worldPosition);
      screenPosition = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
    }
    return screenPosition;
  }

  /// <summary>
  /// Maps 0–360 degrees into -180–180, e.g. 270 becomes -90, while 180 stays 180.
  /// </summary>
  public static float GetConvertedAngle(float angle)
  {
    if (angle > 180)
      return angle - 360f;
    return angle;
  }
    
}
