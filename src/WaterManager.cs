/*
 * Lays pooled water tiles in a grid around Center and re-snaps the grid every 0.3 seconds. Start
 * takes LineCount × ColumnCount tiles from the Pool under one key, parked at y -1000. SetWaters
 * then places them on cells WaterWidth_X by WaterWidth_Z apart. The grid shifts Offset cells ahead
 * when Center faces along a world axis. Update scrolls every tile's texture offset while enableUV
 * is set.
 */
using UnityEngine;

public class WaterManager : MonoBehaviour
{
	// 水面（预制件）
	public GameObject WaterPrefab;
	
	// x轴上间距
	public int WaterWidth_X;
	// z轴上间距
	public int WaterWidth_Z;
	// 水面的y轴位置
	public int WaterY;
	// 水面管理器中心的位置
	public Transform Center;
	
	// 水面的行，列数
	public int LineCount;
	public int ColumnCount;
	
	public Pool PoolIns;
	
	private bool enableUV;
	public float UV_ScollSpeedX;
    public float UV_ScollSpeedY;
	
	//当前水面对象的列表
    private Transform[] CachedWater;
	public GameObject CurrentWater;
	
	public GameObject WaterFloor;
	
	public int Offset;

	// Use this for initialization
	void Start ()
	{
		PoolIns = Pool.GetInstance();
		Vector3 pos = new Vector3(0, -1000, 0);
        // Tiles are stored row by row, with row i and column j at index i × ColumnCount + j.
        CachedWater = new Transform[LineCount * ColumnCount];
		
		for (int i = 0; i < LineCount; ++ i) {
            for (int j = 0; j< ColumnCount; ++j) {
                GameObject waterGo = PoolIns.GetGameObject("WATERPREFAB", WaterPrefab, pos, Vector3.zero);
				CachedWater[i * ColumnCount + j] = waterGo.transform;
            }
		}
		// SetWaters is called by name, starting at once and repeating every 0.3 s.
		InvokeRepeating("SetWaters", 0, 0.3f);
	}

	// Update is called once per frame
	void Update () {
		if (enableUV) {
			float x = Time.time * UV_ScollSpeedX;
			float y = Time.time * UV_ScollSpeedY;
			Vector2 uv = new Vector2(x, y);
			foreach(Transform child in CachedWater){
				child.renderer.material.SetTextureOffset("_MainTex", uv);
			}
        }
	}
	
	public void DisableUV()
	{
	}
	
	public void EnableUV()
	{
	}
	
	private void SetWaters(){
		int LineHalf = LineCount/2;
		int ColumnHalf = ColumnCount/2;
		int index = 0;
		// y轴
		Vector3 tilePos = new Vector3(0, WaterY, 0);
		// 获取中心的x，z位置
		int CenterX = (int)Center.position.x/WaterWidth_X;
		int CenterZ = (int)Center.position.z/WaterWidth_Z;
		
		if(WaterFloor != null){
			Vector3 pos = WaterFloor.transform.position;
			pos.x = Center.position.x;
			pos.z = Center.position.z;
			// The floor follows Center exactly and sits one unit below the water surface.
			pos.y = WaterY-1;
			WaterFloor.transform.position = pos;
		}
		Vector3 dir = Center.TransformDirection(Vector3.forward);
		// Only a heading along one of the four horizontal axes gets the Offset; any diagonal
		// heading leaves the centre cell unchanged.
		if(dir == Vector3.forward){
			CenterZ += Offset;
		}else if( dir == Vector3.back){
			CenterZ -= Offset;
		}else if(dir == Vector3.right){
			CenterX += Offset;
		}else if(dir == Vector3.left){
			CenterX -= Offset;
		}
		
		// With odd counts the ranges match the cache. For example, LineCount 5 gives i from -2 to
		// 2, five rows.
		for(int i=-LineHalf;i<=LineHalf;i++){
			for(int j=-ColumnHalf; j<=ColumnHalf;j++){
				Transform child = CachedWater[index];
				index++;
				tilePos.x = (i+CenterX)*WaterWidth_X;
				tilePos.z = (j+CenterZ)*WaterWidth_Z;
				child.position = tilePos;
				child.transform.parent = this.transform;
			}
		}
	}
}
