using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// The player's coins, goods, upgrades and finished objectives. Everything is read from and written to
/// PlayerPrefs at once, so it outlives the game.
/// </summary>
[Serializable]
public class PlayerDataMgr {
	
	[NonSerialized]
	private static PlayerDataMgr instance;
	
	//道具: id, 描述, 价格; in the order of the store's buttons
	private static string[][] GOODS_TABLE = {
		new string[]{"magnet" , "Coin magnet" , "500"},
		new string[]{"shield" , "Shield" , "800"},
		new string[]{"boost" , "Speed boost" , "1200"}
	};
	
	//升级: id, 描述
	private static string[][] UPGRADE_TABLE = {
		new string[]{"magnet" , "Longer coin magnet"},
		new string[]{"shield" , "Longer shield"},
		new string[]{"boost" , "Longer speed boost"}
	};
	
	public static PlayerDataMgr Instance(){
		if(instance == null)
			instance = new PlayerDataMgr();
		return instance;
	}
	
	public virtual int GetCoin(){
		return PlayerPrefs.GetInt("coin" , 0);
	}
	
	public virtual void AddCoin(int num){
		PlayerPrefs.SetInt("coin" , GetCoin() + num);
		PlayerPrefs.Save();
	}
	
	public virtual ArrayList GetGoodsList(){
		ArrayList list = new ArrayList();
		foreach(string[] goods in GOODS_TABLE){
			list.Add(new GoodsVO(goods[0] , goods[1] , int.Parse(goods[2]) , PlayerPrefs.GetInt("goods_" + goods[0] , 0)));
		}
		return list;
	}
	
	public virtual ArrayList GetUpgradeList(){
		ArrayList list = new ArrayList();
		foreach(string[] upgrade in UPGRADE_TABLE){
			list.Add(new UpgradeVO(upgrade[0] , upgrade[1] , PlayerPrefs.GetInt("upgrade_" + upgrade[0] , 0)));
		}
		return list;
	}
	
	/// <summary>
	/// With enough coins the price is taken and one of the goods added; otherwise nothing changes.
	/// </summary>
	public virtual bool BuyGoods(string id){
		foreach(GoodsVO goods in GetGoodsList()){
			if(goods.id.Equals(id) && GetCoin() >= goods.price){
				PlayerPrefs.SetInt("coin" , GetCoin() - goods.price);
				PlayerPrefs.SetInt("goods_" + id , goods.num + 1);
				PlayerPrefs.Save();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Takes one of the goods; false when the player has none.
	/// </summary>
	public virtual bool UseGoods(string id){
		int num = PlayerPrefs.GetInt("goods_" + id , 0);
		if(num <= 0) return false;
		PlayerPrefs.SetInt("goods_" + id , num - 1);
		PlayerPrefs.Save();
		return true;
	}
	
	/// <summary>
	/// Finished objectives are kept as one list of ids, each followed by a comma; an id is added once.
	/// </summary>
	public virtual void FinishObjective(string id){
		if(IsObjectiveFinished(id)) return;
		PlayerPrefs.SetString("objectives" , PlayerPrefs.GetString("objectives" , string.Empty) + id + ",");
		PlayerPrefs.Save();
	}
	
	public virtual bool IsObjectiveFinished(string id){
		return Array.IndexOf(GetFinishedObjectives() , id) >= 0;
	}
	
	public virtual int GetFinishedObjectiveCount(){
		return GetFinishedObjectives().Length;
	}
	
	private string[] GetFinishedObjectives(){
		return PlayerPrefs.GetString("objectives" , string.Empty).Split(new char[]{','} , StringSplitOptions.RemoveEmptyEntries);
	}
}
