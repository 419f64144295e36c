/*
 * One goods item; PlayerDataMgr builds each from its table, with the count held in PlayerPrefs.
 */
using System;
//道具
[Serializable]
public class GoodsVO {
	public string id;
	public string desc;
	public int price;
	public int num;
	public GoodsVO(string id , string desc , int price , int num){
		this.id = id;
		this.desc = desc;
		this.price = price;
		this.num = num;
	}
}
