using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using DataModel;

/// <summary>
/// Builds the road ahead of the runner from the map data and frees it behind. A chain is a run of
/// straight segments of one kind (a transition first when the kind changes), the kind's end piece
/// and a turn; the next chain is laid when the runner takes the turn. A beginner's road starts
/// with the tutorial pieces.
/// </summary>
public class MapUpdate : MonoBehaviour {
	public Beginner BeginnerCtrl;
	public Player Player;
	public PlayerControl PlayerControlIns;
	public Transform StartPoint;
	public GameObject TurnPrefab;
	
	// One prefab per placement array of Opt_Straight, named as the array.
	public GameObject PlayerRevivePosition;
	public GameObject Coins;
	public GameObject ShiQiao_Normals;
	public GameObject ShiQiao_DuanCen;
	public GameObject ShiQiao_ShiZhuTiao;
	public GameObject ShiQiao_ShiZhuHua;
	public GameObject ShiQiao_ShuZhuang;
	public GameObject ShiQiao_PinJieDuanCenStart;
	public GameObject ShiQiao_PinJieDuanCenMiddle;
	public GameObject ShiQiao_PinJieDuanCenEnd;
	public GameObject MuQiao_Normals;
	public GameObject MuQiao_DuanCen;
	public GameObject MuQiao_ShuiChe;
	public GameObject MuQiao_BanChe;
	public GameObject ShiTai_Normal;
	public GameObject ShiTai_DuanCen;
	public GameObject ShiTai_ZhuZi;
	public GameObject ZhuangShi_HeHua;
	public GameObject ZhuangShi_DengTa;
	public GameObject ZhuangShi_ShuiSong;
	public GameObject ZhuangShi_ZhuZi;
	public GameObject ZhuangShi_ShuZhuang;
	public GameObject ZhuangShi_DengLong;
	public GameObject FloorBarriers;
	
	// Half the road's width: a turn piece is a square junction this far from its centre to each side.
	const float HalfRoad = 2;
	// Segments kept laid ahead of the one the runner is on, and kept behind it.
	const int Ahead = 3;
	const int Behind = 2;
	static readonly string[] Kinds = { "ShiQiao", "ShiTai", "MuQiao" };
	
	class Segment {
		public Vector3 Start;
		public Vector3 Dir;
		public List<GameObject> Objects = new List<GameObject>();
	}
	
	private Opt_ScenceConfig config;
	private List<Segment> segments = new List<Segment>();
	private List<GameObject> markers = new List<GameObject>();
	private Vector3 end;		// where the next segment starts
	private float heading;		// and its heading, degrees about y
	private string kind;		// the chain's kind, null before the first chain
	private int roadsLeft;		// roads still to lay in the chain, -1 when a new chain is due
	private bool turnLaid;		// the chain ends in its turn: nothing more until the runner takes it
	private bool firstRoad;		// the run's first road is the kind's first, plain one
	private bool beginner;		// the road starts with the tutorial (taken at restart: starting a game clears it)
	private Vector3 turnCenter;
	private float meters;
	private Vector3 lastPosition;
	private GameObject reviveMarker;
	
	void Start() {
		TextAsset map = Resources.Load("MapData") as TextAsset;
		Opt_ScenceConfigs data = (Opt_ScenceConfigs)Reader.ReadFromBytes(new Opt_ScenceConfigs(), map.bytes);
		config = data.Configs[Random.Range(0, data.Configs.Length)];
		PlayerControlIns.Event_ChangeDirection += ChangeDirection;
		Restart();
	}
	
	void Update() {
		SystemControl sc = Player.SystemControlCmp;
		Vector3 move = Player.transform.position - lastPosition;
		move.y = 0;
		if (sc.BeginCalculateMeter && (sc.CurrentState == GameState.Normal || sc.CurrentState == GameState.Beginner)) {
			meters += move.magnitude;
		}
		lastPosition = Player.transform.position;
		// A revived runner rides its marker until play goes on.
		if (sc.CurrentState == GameState.Normal && OnMarker()) {
			Player.transform.parent = null;
		}
		LayAhead();
	}
	
	public int GetCurrentMetersRun() {
		return (int)meters;
	}
	
	/// <summary>
	/// The last revive marker the runner has passed, or the first one laid if none.
	/// </summary>
	public GameObject GetRevivePosition() {
		reviveMarker = null;
		foreach (GameObject m in markers) {
			if (reviveMarker == null || Passed(m.transform.position, m.transform.forward)) {
				reviveMarker = m;
			}
		}
		return reviveMarker;
	}
	
	public void Restart() {
		if (OnMarker()) {
			Player.transform.parent = null;
		}
		while (segments.Count > 0) {
			Free();
		}
		meters = 0;
		lastPosition = Player.transform.position;
		BeginnerCtrl.ResetCurrentStep();
		beginner = DataManager.GetInstance().IsBeginner();
		end = StartPoint.position;
		heading = StartPoint.eulerAngles.y;
		kind = null;
		roadsLeft = -1;
		turnLaid = false;
		firstRoad = true;
		LayAhead();
	}
	
	/// <summary>
	/// The runner took the chain's turn: the next chain starts at the junction's side it ran out of.
	/// </summary>
	void ChangeDirection(SlideDirction newDirection, Vector3 turnPosition, bool createTurn) {
		if (!createTurn || !turnLaid) {
			return;
		}
		heading += (newDirection == SlideDirction.Left) ? -90 : 90;
		end = turnCenter + Quaternion.Euler(0, heading, 0) * Vector3.forward * HalfRoad;
		turnLaid = false;
		LayAhead();
	}
	
	bool OnMarker() {
		return reviveMarker != null && Player.transform.parent == reviveMarker.transform;
	}
	
	bool Passed(Vector3 point, Vector3 dir) {
		Vector3 d = Player.transform.position - point;
		return d.x * dir.x + d.z * dir.z >= 0;
	}
	
	void LayAhead() {
		// The runner is on the last segment whose start it has passed.
		int current = -1;
		for (int i = 0; i < segments.Count; i++) {
			if (Passed(segments[i].Start, segments[i].Dir)) {
				current = i;
			}
		}
		while (current > Behind && !OnMarker()) {
			Free();
			current--;
		}
		while (!turnLaid && segments.Count - 1 - current < Ahead) {
			LayNext();
		}
	}
	
	void Free() {
		foreach (GameObject go in segments[0].Objects) {
			Pool.GetInstance().FreeGameObject(go);
			markers.Remove(go);
		}
		segments.RemoveAt(0);
	}
	
	void LayNext() {
		GameObject road = beginner ? BeginnerCtrl.GetCurrentStraight() : null;
		if (road != null) {
			// A tutorial piece is pooled under its own key; the runner revives at the straight's start.
			Segment seg = NewSegment();
			GameObject go = Lay(seg, "Beginner" + road.GetHashCode(), road, end, Vector3.up * heading);
			markers.Add(Lay(seg, "PlayerRevivePosition", PlayerRevivePosition, end, Vector3.up * heading));
			end += seg.Dir * Reach(go, seg);
			if (BeginnerCtrl.CurrentTurnStep < BeginnerCtrl.TurnList.Count) {
				RoadTurn turn = BeginnerCtrl.GetCurrentRoadTurn();
				LayTurn("Beginner" + turn.gameObject.GetHashCode(), turn.gameObject, turn.Direction);
			}
			return;
		}
		if (roadsLeft < 0) {
			string from = kind;
			List<string> kinds = new List<string>();
			foreach (string k in Kinds) {
				Opt_Straight[] r = (Opt_Straight[])Get(k + "Roads");
				if ((bool)Get("Enable" + k) && r != null && r.Length > 0) {
					kinds.Add(k);
				}
			}
			kind = kinds[Random.Range(0, kinds.Count)];
			roadsLeft = Random.Range(1, 4);
			Opt_Straight[] transitions = (Opt_Straight[])Get("Transition_" + from + "To" + kind);
			if (transitions != null && transitions.Length > 0) {
				LayStraight(transitions[Random.Range(0, transitions.Length)]);
				return;
			}
		}
		if (roadsLeft > 0) {
			Opt_Straight[] roads = (Opt_Straight[])Get(kind + "Roads");
			LayStraight(roads[firstRoad ? 0 : Random.Range(0, roads.Length)]);
			firstRoad = false;
			roadsLeft--;
			return;
		}
		Opt_Straight t1 = (Opt_Straight)Get(kind + "_T1");
		if (t1 != null) {
			LayStraight(t1);
		}
		LayTurn("Turn", TurnPrefab, SlideDirction.None);
		turnLaid = true;
		roadsLeft = -1;
	}
	
	object Get(string field) {
		FieldInfo f = typeof(Opt_ScenceConfig).GetField(field);
		return f == null ? null : f.GetValue(config);
	}
	
	Segment NewSegment() {
		Segment seg = new Segment();
		seg.Start = end;
		seg.Dir = Quaternion.Euler(0, heading, 0) * Vector3.forward;
		segments.Add(seg);
		return seg;
	}
	
	GameObject Lay(Segment seg, string key, GameObject prefab, Vector3 position, Vector3 eulerAngles) {
		GameObject go = Pool.GetInstance().GetGameObject(key, prefab, position, eulerAngles);
		seg.Objects.Add(go);
		return go;
	}
	
	/// <summary>
	/// A placement is given in the segment's frame: +z along the road, +x to its right.
	/// </summary>
	GameObject Lay(Segment seg, string key, GameObject prefab, Opt_GameObject at) {
		Vector3 position = seg.Start + Quaternion.Euler(0, heading, 0) * ToVector3(at.Position);
		return Lay(seg, key, prefab, position, ToVector3(at.Rotation) + Vector3.up * heading);
	}
	
	static Vector3 ToVector3(Opt_Vector3 v) {
		return v == null ? Vector3.zero : new Vector3(v.X, v.Y, v.Z);
	}
	
	void LayStraight(Opt_Straight s) {
		Segment seg = NewSegment();
		StoreManager store = StoreManager.GetInstance();
		int[] gold = store.GetRedGoldConfig();
		foreach (FieldInfo f in typeof(Opt_Straight).GetFields()) {
			Opt_GameObject[] placements = f.GetValue(s) as Opt_GameObject[];
			GameObject prefab = placements == null ? null : (GameObject)GetType().GetField(f.Name).GetValue(this);
			if (prefab == null) {
				continue;
			}
			for (int i = 0; i < placements.Length; i++) {
				GameObject go = Lay(seg, f.Name, prefab, placements[i]);
				if (f.Name == "Coins") {
					Coin coin = go.GetComponent<Coin>();
					coin.Reset(gold[i % gold.Length]);
					coin.SetAngle(heading);
				}
				else if (f.Name == "PlayerRevivePosition") {
					markers.Add(go);
				}
			}
		}
		int probability, count, time, multiple;
		store.GetBaoXiangInfo(out probability, out count);
		if (s.Item_BaoXiangPosition != null && Random.Range(0, 100) < probability) {
			Lay(seg, "BaoXiang", Player.SystemControlCmp.BaoXiang, s.Item_BaoXiangPosition);
		}
		store.GetCiTieInfo(out time, out probability, out multiple);
		if (s.Item_CiTiePosition != null && Random.Range(0, 100) < probability) {
			Lay(seg, "CiTie", Player.SystemControlCmp.CiTie, s.Item_CiTiePosition);
		}
		end += seg.Dir * s.StraightLength;
	}
	
	/// <summary>
	/// A turn piece is laid centred on the junction after the road's end; the road goes on from the
	/// junction's side in the new heading.
	/// </summary>
	void LayTurn(string key, GameObject prefab, SlideDirction direction) {
		Segment seg = NewSegment();
		turnCenter = end + seg.Dir * HalfRoad;
		Lay(seg, key, prefab, turnCenter, Vector3.up * heading);
		if (direction == SlideDirction.Left) {
			heading -= 90;
		}
		else if (direction == SlideDirction.Right) {
			heading += 90;
		}
		end = turnCenter + Quaternion.Euler(0, heading, 0) * Vector3.forward * HalfRoad;
	}
	
	/// <summary>
	/// How far along the road a tutorial piece's solid colliders reach from its start.
	/// </summary>
	float Reach(GameObject go, Segment seg) {
		float reach = 0;
		foreach (Collider c in go.GetComponentsInChildren<Collider>()) {
			if (!c.isTrigger) {
				Bounds b = c.bounds;
				reach = Mathf.Max(reach, Vector3.Dot(b.center - seg.Start, seg.Dir) + Mathf.Abs(Vector3.Dot(b.extents, seg.Dir)));
			}
		}
		return reach;
	}
}
