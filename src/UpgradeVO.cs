/*
 * One upgrade, built by PlayerDataMgr with its level read from PlayerPrefs, defaulting to zero.
 */
using System;
//升级
[Serializable]
public class UpgradeVO {
	public string id;
	public string desc;
	public int level;
	public UpgradeVO(string id , string desc , int level){
		this.id = id;
		this.desc = desc;
		this.level = level;
	}
}
