/*
 * Keeps a pool of prebuilt track-unit GameObjects per style and unit id, so units can be handed
 * out and returned without rebuilding them. The first Instance() call builds everything. For each
 * style from StyleParser and each unit from BarrierParser, it draws one hidden template and
 * several inactive copies, all under the UnitCache object. GetUnit marks an idle copy busy, or
 * clones the template when none is idle, and queues it. ActiveUnit or ActiveAllUnit later switch
 * queued objects on. Destroy returns one object and Reset returns all; activeCacheList and
 * toActiveList are the shared state these calls keep in step.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class UnitCacheMgr {
	
	/// <summary>
	/// Only the style with this id gets grid-type units. Generate skips grid units for every other
	/// style, so GetUnit for a grid id under another style logs the missing key.
	/// </summary>
	[System.NonSerialized]
	public static string GRID_STYLE = "101";
	
	[System.NonSerialized]
	private static UnitCacheMgr instance;
	/// <summary>
	/// Root under which every template and pooled copy is placed at creation, and put back on
	/// Destroy or Reset.
	/// </summary>
	private Transform parentTransform;
	
	private int INIT_SIZE = 4;//每种类型的缓存数量
	private int ACTIVE_PERCENT = 2;//初始化活跃的数量比率
	
	/// <summary>
	/// Maps styleId to a Hashtable of unit id to an Array of CacheItem. Generate fills it once, and
	/// GetUnit appends to the inner arrays when it grows a pool.
	/// </summary>
	private Hashtable styleUnitCacheMap = new Hashtable();
	/// <summary>
	/// Maps styleId to a Hashtable of unit id to the hidden template GameObject that GetUnit clones
	/// when a pool has no idle item.
	/// </summary>
	private Hashtable styleOriUIMap = new Hashtable();
	
	/// <summary>
	/// CacheItems currently handed out by GetUnit; Destroy and Reset search it to put items back.
	/// </summary>
	private Array activeCacheList = new Array();
	
	/// <summary>
	/// X coordinate for the next object created. Each creation advances it by 10, so objects land
	/// at 1000, 1010, 1020 and onward, each apart from the others.
	/// </summary>
	private float posX = 1000;
	/// <summary>
	/// Objects handed out but not yet switched on, oldest first. ActiveUnit and ActiveAllUnit drain
	/// it from the front, and Destroy removes an object returned before activation.
	/// </summary>
	private Array toActiveList = new Array();
	
	/// <summary>
	/// Lazily creates the single instance; the first call runs the whole build in the constructor.
	/// </summary>
	public static UnitCacheMgr Instance(){
		if(instance == null)
			instance = new UnitCacheMgr();
		return instance;
	}
	
	public UnitCacheMgr(){
		// An object named UnitCache must exist in the scene and is looked up before Generate,
		// which parents every built object to it.
		parentTransform = GameObject.Find("UnitCache").transform;

		BarrierParser barrierParser = BarrierParser.Instance();
		
		StyleParser styleParser = StyleParser.Instance();
		// Styles are parsed before Generate reads styleList. BarrierParser is used as returned by
		// Instance(), and Generate reads its unitVOList directly.
		styleParser.Parse();
		
		Generate(barrierParser ,  styleParser);
	}
	
	/// <summary>
	/// Lane keys in left, middle, right order, iterated by DrawGridTrackUnitBackground.
	/// </summary>
	private Array lmr = new Array("l" , "m" , "r");

	/// <summary>
	/// Builds every pool. A unit id already in cacheMap for this style is skipped, so a repeated id
	/// in unitVOList is built only once per style.
	/// </summary>
	private void Generate(BarrierParser parse , StyleParser styleParser){
		Array trackUnitList = parse.unitVOList;
		float time = Time.time;
		int count = 0;
		foreach(Style style in styleParser.styleList){
			string styleId = style.id;
			Hashtable cacheMap = new Hashtable();
			Hashtable oriUIMap = new Hashtable();

			foreach(UnitVO trackUnitData in trackUnitList){
				if(!styleId.Equals(GRID_STYLE)&&trackUnitData.type == UnitVO.TYPE_GRID){
					continue;
				}
				Array unitCacheList = cacheMap[trackUnitData.id] as Array;
				if(unitCacheList == null){
					unitCacheList = new Array();
					
					// The template is named styleId + "x" + id + "0" and its copies get suffixes 1
					// to size. For example, style 101 and id 5 with size 2 give 101x50, 101x51 and
					// 101x52.
					GameObject unitUI = new GameObject(styleId + "x"+ trackUnitData.id +"0");
					unitUI.transform.parent = parentTransform;
					unitUI.transform.position = new Vector3(posX , 0 ,0);
					posX += 10;

					Draw(unitUI , trackUnitData ,style);
					// The template is drawn, then switched off; it stays in oriUIMap only as the
					// source for clones.
					unitUI.SetActiveRecursively(false);
					count ++;
				
					int size = GetCacheInitSize(trackUnitData);

					for(int j = 1 ; j <= size ; j ++){
						// Each copy is cloned from the drawn template, so it carries the full
						// bgUI, barrierUI and coinUI children without being drawn again.
						GameObject go = (GameObject)UnityEngine.Object.Instantiate(unitUI);
						go.name = styleId + "x" + trackUnitData.id +j;

						go.transform.parent = parentTransform;
						go.transform.position = new Vector3(posX , 0 ,0);
						posX += 10;

						CacheItem cacheItem = new CacheItem(go);
						go.SetActiveRecursively(false);//active为false才能在editor下实例化

						cacheItem.isIdle = true;
						unitCacheList.Add(cacheItem);
						count ++;
					}
					cacheMap.Add(trackUnitData.id ,unitCacheList);
					oriUIMap.Add(trackUnitData.id ,unitUI);
				}
			}

			// Hashtable.Add throws on a repeated key, so every style id in styleList must be
			// unique.
			styleUnitCacheMap.Add(styleId ,cacheMap);
			styleOriUIMap.Add(styleId ,oriUIMap);
		}
	}

	/// <summary>
	/// Hands out the first idle item for key in list order, or clones the template when all are
	/// busy, which grows that pool permanently. styleId must be one that Generate built. The
	/// returned object stays inactive until ActiveUnit or ActiveAllUnit reaches it in toActiveList.
	/// </summary>
	public virtual GameObject GetUnit(string key ,string styleId){
		Hashtable unitCacheMap = styleUnitCacheMap[styleId] as Hashtable;
		Hashtable oriUIMap = styleOriUIMap[styleId] as Hashtable;

		Array unitCacheList = unitCacheMap[key] as Array;
		// A missing key is logged and gives no unit.
		if(unitCacheList == null){
			Debug.LogError("unit key " + key + " not exist !");
			return null;
		}
		foreach(CacheItem cacheItem in unitCacheList){
			if(cacheItem.isIdle){
				cacheItem.isIdle = false;
				toActiveList.Add(cacheItem.gameObject);
				activeCacheList.Add(cacheItem);
				
				return cacheItem.gameObject;
			}
		}
		
		// The template is inactive, so the clone starts inactive too and waits in toActiveList
		// like a pooled item.
		GameObject unitUI = (GameObject)UnityEngine.Object.Instantiate(oriUIMap[key] as GameObject);
		unitUI.transform.parent = parentTransform;
		unitUI.transform.position = new Vector3(posX , 0 ,0);
		posX += 10;

		CacheItem newCacheItem = new CacheItem(unitUI);
		newCacheItem.isIdle = false;
		toActiveList.Add(newCacheItem.gameObject);
		unitCacheList.Add(newCacheItem);
		activeCacheList.Add(newCacheItem);
		
		return unitUI;
	}

	/// <summary>
	/// Returns an object to the pool: reparents, deactivates, marks idle and drops it from the
	/// activation queue. Walks backwards so RemoveAt keeps remaining indices valid; more than one
	/// match means it was handed out twice and is logged.
	/// </summary>
	public virtual void Destroy(GameObject gameObject ){
		int tempActiveCacheListSize = activeCacheList.length;
		int count = 0;
		for(int i = tempActiveCacheListSize -1; i >= 0; i--){
			CacheItem cacheItem = activeCacheList[i] as CacheItem;
			if(cacheItem.gameObject == gameObject){
				gameObject.transform.parent = parentTransform;
				gameObject.SetActiveRecursively(false);
				cacheItem.isIdle = true;
				activeCacheList.RemoveAt(i);
				count ++;
			}
		}
		// Runs even with no match; for an object that was never handed out, neither step changes
		// it.
		toActiveList.Remove(gameObject);
		if(count > 1){
			Debug.LogError("destroy " +gameObject.name +", count:"+ count  +",cacheList:"+activeCacheList.length);
		}
	}

	/// <summary>
	/// Drains the whole queue. The loop runs length + 1 times but stops shifting once the list is
	/// empty, and entries Unity reports as null, such as destroyed objects, are dropped without
	/// activation.
	/// </summary>
	public virtual void ActiveAllUnit(){
		int tempToActiveListSize = toActiveList.length;
		for(int i = 0 ;i <= tempToActiveListSize; i++){
			if( toActiveList.length > 0  ){
				GameObject unit = toActiveList.Shift() as GameObject;
				if(unit != null){
					unit.SetActiveRecursively(true);		
				}
			}
		}
	}
	
	/// <summary>
	/// Switches on all but the newest 20 queued objects, and at least one while any are queued.
	/// With 25 queued it activates the oldest 5 and leaves 20; with 3 queued it activates 1 and
	/// leaves 2.
	/// </summary>
	public virtual void ActiveUnit(){
		if( toActiveList.length > 0  ){
			int size = Mathf.Max(toActiveList.length - 20 , 1);
			for(int i = 0; i < size ;i++){
				GameObject unit = toActiveList.Shift() as GameObject;
				if(unit != null){
					unit.SetActiveRecursively(true);		
				}
			}
		}
	}

	/// <summary>
	/// Returns every handed-out item to idle and inactive under the root. It then switches off
	/// anything still queued and empties both lists, so every pooled item can be handed out again.
	/// </summary>
	public virtual void Reset(){	
		int tempActiveCacheListSize = activeCacheList.length;
		for(int i = tempActiveCacheListSize -1; i >= 0; i--){
			CacheItem cacheItem = activeCacheList[i] as CacheItem;
			cacheItem.gameObject.transform.parent = parentTransform;
			cacheItem.gameObject.SetActiveRecursively(false);
			cacheItem.isIdle = true;
		}
		activeCacheList.Clear();
		
		tempActiveCacheListSize = toActiveList.length;
		for(int i = tempActiveCacheListSize -1; i >= 0; i--){
			GameObject go = toActiveList[i] as GameObject;
			go.SetActiveRecursively(false);
		}
		toActiveList.Clear();
	}

	/// <summary>
	/// Builds a template's children: a bgUI with the entity or grid background, where any type
	/// other than TYPE_ENTITY takes the grid path, an edge prefab for entity units only, then
	/// barrierUI and coinUI. Each part is drawn while unparented at the world origin, then parented
	/// and reset to local zero and identity so it lines up with unitUI.
	/// </summary>
	private void Draw(GameObject unitUI , UnitVO trackUnitData , Style style){
		GameObject bg = SpawnByName("bgUI");
		if(trackUnitData.type.Equals(UnitVO.TYPE_ENTITY)){
			DrawEntityTrackUnitBackground(bg.transform , trackUnitData ,style);	
		}else{
			DrawGridTrackUnitBackground(bg.transform , trackUnitData ,style);
		}
		bg.transform.parent = unitUI.transform;
		bg.transform.localPosition = Vector3.zero;
		bg.transform.localRotation = Quaternion.identity;
		
		if(trackUnitData.type.Equals(UnitVO.TYPE_ENTITY)){
			GameObject edgeContinaner =  SpawnByPrefab(ResMgr.instance.GetTrackEdge(style));
			edgeContinaner.transform.parent = unitUI.transform;
			edgeContinaner.transform.localPosition = Vector3.zero;
			edgeContinaner.transform.localRotation = Quaternion.identity;
		}
		
		GameObject bg2 = SpawnByName("barrierUI");
		DrawBarriers(bg2.transform , trackUnitData , style);
		bg2.transform.parent = unitUI.transform;
		bg2.transform.localPosition = Vector3.zero;
		bg2.transform.localRotation = Quaternion.identity;
		
		GameObject bg3 = SpawnByName("coinUI");
		DrawCoins(bg3.transform , trackUnitData , style);
		bg3.transform.parent = unitUI.transform;
		bg3.transform.localPosition = Vector3.zero;
		bg3.transform.localRotation = Quaternion.identity;
	}
	
	private void DrawEntityTrackUnitBackground(Transform parentTransform ,UnitVO unitVO , Style style){
		GameObject container =  SpawnByName("entityBgContainer");
		
		GameObject surface = SpawnByPrefab(ResMgr.instance.GetTrackSurface(style));
		surface.transform.parent = container.transform;
		surface.transform.localPosition = Vector3.zero;
		surface.transform.localRotation = Quaternion.identity;
		
		container.transform.parent = parentTransform;
		container.transform.localPosition = Vector3.zero;
		container.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Grid cell size comes from the BoxCollider on the style grid prefab's trackGridBox child.
	/// Each lane in gridMap gets one tile at x = (lane - 1) * size.x + size.x / 2, so with size.x =
	/// 2 the l, m and r tiles sit at 1, 3 and 5. The container then shifts by -1.5 * size.x (here
	/// -3), centring them at -2, 0 and 2.
	/// </summary>
	private void DrawGridTrackUnitBackground(Transform parentTransform ,UnitVO unitVO , Style style){
		GameObject unit = ResMgr.instance.GetTrackGrid(style);
		Vector3  size = (unit.transform.Find("trackGridBox").GetComponent(typeof(BoxCollider)) as BoxCollider).size;

		Hashtable gridMap = unitVO.gridMap;
		
		//横列
		if(gridMap.Count > 0){
			GameObject colContainer = SpawnByName("gridContainer");
	
			foreach(string k in lmr){
				if(gridMap.Contains(k)){
					int num = 1;
					// Only "r" reaches the last branch, since the loop walks lmr; keys in gridMap
					// outside lmr are ignored.
					if(k.Equals(UnitVO.L))num = 1;
					else if(k.Equals(UnitVO.M))num = 2;
					else num = 3;
					GameObject graphUz = SpawnByPrefab(ResMgr.instance.GetTrackGrid(style));
					float  x =	(num-1)*size.x + size.x /2;
					graphUz.transform.localPosition = new Vector3(x, graphUz.transform.localPosition.y, graphUz.transform.localPosition.z);

					int y = 0 ;
					graphUz.transform.localPosition = new Vector3(graphUz.transform.localPosition.x, y, graphUz.transform.localPosition.z);

					float  z =	size.z /2;
					graphUz.transform.localPosition = new Vector3(graphUz.transform.localPosition.x, graphUz.transform.localPosition.y, z);
					
					graphUz.transform.localRotation = Quaternion.identity;
					// The tile's position is set while it has no parent and colContainer is still
					// at the origin. Assigning the parent keeps world placement, so the offsets
					// survive as local ones.
					graphUz.transform.parent = colContainer.transform;
				}
			}
			colContainer.transform.parent = parentTransform;		
			
			{
				int y = 0;
				colContainer.transform.localPosition = new Vector3(colContainer.transform.localPosition.x, y, colContainer.transform.localPosition.z);
			
				float x = - size.x *3/2;
				colContainer.transform.localPosition = new Vector3(x, colContainer.transform.localPosition.y, colContainer.transform.localPosition.z);
			
				// Moving back by size.z / 2 cancels the tiles' +size.z / 2 offset, centring them
				// on z.
				float z = - size.z /2;
				colContainer.transform.localPosition = new Vector3(colContainer.transform.localPosition.x, colContainer.transform.localPosition.y, z);
			
				colContainer.transform.localRotation = Quaternion.identity;
			}
		}
	
		//base下平面
		GameObject planeContainer = SpawnByName("planeContainer");
		
		planeContainer.transform.parent = parentTransform;
	}
	
	/// <summary>
	/// Barrier cells form a 3x3x3 grid indexed c (x), r (y) and h (z), each from 1 to 3. A cell is
	/// drawn when barrierMap has the key Vector3(c, r, h).ToString(); keys in any other form never
	/// match. The cell size is the x extent of the renderer bounds of the barrier prefab's
	/// barrierContent child.
	/// </summary>
	private void DrawBarriers(Transform parentTransform , UnitVO unitVO ,Style style){
		GameObject barrierUnit = ResMgr.instance.GetBarrier(style);
		float  size = barrierUnit.transform.Find("barrierContent").renderer.bounds.size.x;
		Hashtable barrierMap = unitVO.barrierMap;

		if(barrierMap.Count > 0){
			GameObject container = SpawnByName("barrierContainer");
			
			for(int c = 1 ; c <= 3; c ++){
				for(int r = 1 ; r <= 3; r ++){
					for(int h = 1 ; h <= 3; h ++){
						if(barrierMap.ContainsKey(new Vector3(c,r,h).ToString())){
							GameObject graph = SpawnByPrefab(ResMgr.instance.GetBarrier(style));
							graph.transform.parent = container.transform;
							
							float x = (c -1)*(+ size) + size/2;
							graph.transform.localPosition = new Vector3(x, graph.transform.localPosition.y, graph.transform.localPosition.z);
							
							float y = (r -1)*(+ size) + 0.1f;
							graph.transform.localPosition = new Vector3(graph.transform.localPosition.x, y, graph.transform.localPosition.z);
							
							float z = (h -1)*(+ size) + size/2;
							graph.transform.localPosition = new Vector3(graph.transform.localPosition.x, graph.transform.localPosition.y, z);
							
							graph.transform.localRotation = Quaternion.identity;
						}
					}			
				}	
			}
			
			container.transform.parent = parentTransform;
			
			{
				// Each barrier sits 0.1 above its row and the container drops by 0.1, so the
				// bottom row rests at y = 0. X and z shift by -1.5 * size to centre the footprint;
				// for example, size 1 puts columns 1 to 3 at -1, 0 and 1.
				float y = -0.1f;
				container.transform.localPosition = new Vector3(container.transform.localPosition.x, y, container.transform.localPosition.z);
				
				float x = -size*3/2;
				container.transform.localPosition = new Vector3(x, container.transform.localPosition.y, container.transform.localPosition.z);
				
				float z = -size*3/2;
				container.transform.localPosition = new Vector3(container.transform.localPosition.x, container.transform.localPosition.y, z);
				
				container.transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	/// <summary>
	/// Creates only an empty coinContainer. It is placed at -1.5 * size.x and half the grid depth
	/// back on z, using the same cell size as the grid background.
	/// </summary>
	private void DrawCoins(Transform parentTransform  , UnitVO unitVO , Style style){
		GameObject gridUnit = ResMgr.instance.GetTrackGrid(style);
		Vector3  size = (gridUnit.transform.Find("trackGridBox").GetComponent(typeof(BoxCollider)) as BoxCollider).size;
		
		Hashtable coinsMap = unitVO.coinsMap;
		
		GameObject container = SpawnByName("coinContainer");
		container.transform.parent = parentTransform;
		
		int y = 0;
		container.transform.localPosition = new Vector3(container.transform.localPosition.x, y, container.transform.localPosition.z);
				
		float x = - size.x*3/2;
		container.transform.localPosition = new Vector3(x, container.transform.localPosition.y, container.transform.localPosition.z);
		
		float z = - size.z*3/6;
		container.transform.localPosition = new Vector3(container.transform.localPosition.x, container.transform.localPosition.y, z);
		
		container.transform.localRotation = Quaternion.identity;	
	}	
	
	private GameObject SpawnByPrefab(GameObject  prefab){
		return UnityEngine.Object.Instantiate(prefab) as GameObject;
	}
	
	private GameObject SpawnByName(String name){
		return new GameObject(name);
	}
	
	/// <summary>
	/// Copies per unit id are chosen by quotiety: "0" gives 32, "1" gives 16, "2" gives 8, and
	/// anything else, including null, gives 2.
	/// </summary>
	private int GetCacheInitSize(UnitVO unitVO){
		switch(unitVO.quotiety) {
			case "0"://干花生
        		return(32);
        	case "1"://白大花生
        		return(16);
        	case "2"://珍珠花生
        		return(8);
        	default:
        		return 2;
        }
	}
	
	/// <summary>
	/// Logs an error when a unit's coinUI/coinContainer has any children; Generate builds that
	/// container empty.
	/// </summary>
	private void CheckUnit(CacheItem cacheItem){
		GameObject unit = cacheItem.gameObject;
		GameObject container = unit.transform.Find("coinUI/coinContainer").gameObject;
		int num = container.transform.childCount;
		if(num > 0)Debug.LogError("unit eror :" + num);
	}
}
