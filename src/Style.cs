using System;
/// <summary>
/// One look of the track; its id picks the prefabs that ResMgr holds for it.
/// </summary>
[Serializable]
public class Style {
	public string id;
	public string name;
	public Style(string id , string name){
		this.id = id;
		this.name = name;
	}
}
