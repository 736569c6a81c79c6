// The road builder's prefabs, one blank placeholder per kind of placement, each with the collider and
// tag the runner's triggers expect, and the tutorial course. Floors are 4 wide and 10 long with their
// top at the placement's height; a low obstacle is jumped over, a high one slid under, and a gap's
// deadly trigger lies below the road.
using System.Collections.Generic;
using UnityEngine;

public static class RoadPieces
{
	static readonly Vector3 FloorSize = new Vector3(4, 1, 10);

	static GameObject Prefab(string name)
	{
		GameObject go = Scenes.Obj(name);
		go.active = false;
		return go;
	}

	static GameObject Piece(string name, Vector3 center, Vector3 size, string tag, bool trigger)
	{
		GameObject go = Prefab(name);
		GameObject box = Scenes.Obj(name + "Box", go, center.x, center.y, center.z, tag);
		BoxCollider c = box.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return go;
	}

	static GameObject Floor(string name) { return Piece(name, new Vector3(0, -0.5f, 0), FloorSize, null, false); }
	static GameObject Low(string name, string tag) { return Piece(name, new Vector3(0, 0.4f, 0), new Vector3(4, 0.8f, 0.6f), tag, true); }
	static GameObject High(string name, string tag) { return Piece(name, new Vector3(0, 2.1f, 0), new Vector3(4, 1.8f, 0.6f), tag, true); }
	static GameObject Gap(string name, string tag) { return Piece(name, new Vector3(0, -1.5f, 0), new Vector3(4, 1, 10), tag, true); }

	/// <summary>A junction: a 4 by 4 floor, and a DIRECTION trigger over it and the last 8 m of
	/// the road before it, the window in which a swipe turns; the trigger's object stands at the
	/// junction's centre, the turn point the runner takes from it.</summary>
	static GameObject Turn(string name)
	{
		GameObject go = Piece(name, Vector3.zero, new Vector3(4, 3, 10), "DIRECTION", true);
		go.transform.GetChild(0).GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, -3);
		BoxCollider floor = Scenes.Obj(name + "Floor", go).AddComponent<BoxCollider>();
		floor.center = new Vector3(0, -0.5f, 0);
		floor.size = new Vector3(4, 1, 4);
		return go;
	}

	public static void Set(MapUpdate map, GameObject player, SystemControl sys)
	{
		map.Player = player.GetComponent<Player>();
		map.PlayerControlIns = player.GetComponent<PlayerControl>();
		map.StartPoint = Scenes.Obj("RoadStart", null, 0, 0, 30).transform;
		map.TurnPrefab = Turn("Turn");

		map.ShiQiao_Normals = Floor("ShiQiao_Normal");
		map.MuQiao_Normals = Floor("MuQiao_Normal");
		map.ShiTai_Normal = Floor("ShiTai_Normal");
		map.ShiQiao_PinJieDuanCenStart = Floor("ShiQiao_PinJieDuanCenStart");
		map.ShiQiao_PinJieDuanCenEnd = Floor("ShiQiao_PinJieDuanCenEnd");
		map.ShiQiao_PinJieDuanCenMiddle = Gap("ShiQiao_PinJieDuanCenMiddle", "GF_SHIQIAOSLIDEROAD");
		map.ShiQiao_DuanCen = Gap("ShiQiao_DuanCen", "GF_SHIQIAODUANCEN");
		map.MuQiao_DuanCen = Gap("MuQiao_DuanCen", "GF_MUQIAODUANCEN");
		map.ShiTai_DuanCen = Gap("ShiTai_DuanCen", "GF_SHITAIDUANCEN");
		map.ShiQiao_ShiZhuTiao = Low("ShiQiao_ShiZhuTiao", "GF_SHIQIAOTIAO");
		map.ShiQiao_ShuZhuang = Low("ShiQiao_ShuZhuang", "SMALLBARRIER");
		map.MuQiao_BanChe = Low("MuQiao_BanChe", "GF_MUQIAOBANCHE");
		map.ShiTai_ZhuZi = Low("ShiTai_ZhuZi", "GF_SHITAIZHUZI");
		map.ShiQiao_ShiZhuHua = High("ShiQiao_ShiZhuHua", "GF_SHIQIAOHUA");
		map.MuQiao_ShuiChe = High("MuQiao_ShuiChe", "GF_MUQIAOSHUICHE");
		map.FloorBarriers = Piece("FloorBarrier", new Vector3(0, 0.5f, 0), new Vector3(0.3f, 1, 10), "SHIQIAOBARRIER_LEFT", true);
		map.ZhuangShi_HeHua = Prefab("ZhuangShi_HeHua");
		map.ZhuangShi_DengTa = Prefab("ZhuangShi_DengTa");
		map.ZhuangShi_ShuiSong = Prefab("ZhuangShi_ShuiSong");
		map.ZhuangShi_ZhuZi = Prefab("ZhuangShi_ZhuZi");
		map.ZhuangShi_ShuZhuang = Prefab("ZhuangShi_ShuZhuang");
		map.ZhuangShi_DengLong = Prefab("ZhuangShi_DengLong");
		map.PlayerRevivePosition = Prefab("ReviveMarker");

		GameObject coin = Prefab("Coin");
		Coin c = coin.AddComponent<Coin>();
		c.Model = Scenes.Obj("CoinModel", coin);
		c.GameObjectGoldAnim = Scenes.Obj("CoinGoldAnim", coin);
		c.GameObjectGoldAnim.AddComponent<Animation>();
		map.Coins = coin;
	}

	/// <summary>The tutorial: two turns, then straights that show the other gestures; each show
	/// trigger covers the stretch in which the gesture is awaited.</summary>
	public static void BeginnerCourse(Beginner b)
	{
		string[] shows = { "ShowBeginnerTurnRight", "ShowBeginnerTurnLeft", "ShowBeginnerTurnUp", "ShowBeginnerTurnDown", "ShowBeginnerTurnGravity", "ShowBeginnerEnd" };
		for (int i = 0; i < shows.Length; i++)
		{
			GameObject road = Prefab("BeginnerRoad" + i);
			for (int z = 0; z < 4; z++)
			{
				GameObject floor = Scenes.Obj("BeginnerFloor", road, 0, -0.5f, z * 10 + 5);
				floor.AddComponent<BoxCollider>().size = FloorSize;
			}
			b.BeginnerRoads.Add(road);
			GameObject holder = road;
			if (i < 2)
			{
				SlideDirction dir = i == 0 ? SlideDirction.Right : SlideDirction.Left;
				holder = Turn("BeginnerTurn" + i);
				holder.AddComponent<RoadTurn>().Direction = dir;
				b.TurnList.Add(holder.GetComponent<RoadTurn>());
			}
			GameObject show = Scenes.Obj(shows[i], holder, 0, 1.5f, i < 2 ? -2.5f : 18, shows[i]);
			BoxCollider sc = show.AddComponent<BoxCollider>();
			sc.size = new Vector3(4, 3, i < 2 ? 9 : 6);
			sc.isTrigger = true;
		}
		// The jump and the slide each have their obstacle right after the stretch that shows them.
		Piece("BeginnerBar", new Vector3(0, 0.4f, 22), new Vector3(4, 0.8f, 0.6f), "SMALLBARRIER", true).transform.parent = b.BeginnerRoads[2].transform;
		Piece("BeginnerBeam", new Vector3(0, 2.1f, 22), new Vector3(4, 1.8f, 0.6f), "SMALLBARRIER", true).transform.parent = b.BeginnerRoads[3].transform;
	}
}
