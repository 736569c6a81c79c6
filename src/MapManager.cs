/*
 * Lazily created single instance holding road prefab references and per-kind count limits; the
 * private constructor leaves GetInstance as the only way to get one.
 */
using UnityEngine;

public class MapManager {
    public GameObject StraightPrefab;
    public GameObject TurnPrefab;
    public GameObject SanPrefab;


    const int StraightMaxCount = 5;
    const int TurnMaxCount = 3;
    const int SanMaxCount = 3;

	static MapManager instance;
	private MapManager(){}
	
	public static MapManager GetInstance(){
		if(instance == null){
			instance = new MapManager();
		}
		return instance;
	}

    
}
