/*
 * Serializable layout for one straight road section. It holds two integers, then lists and single
 * entries of Opt_GameObject placements: revive points, coins, items, bridge and platform pieces,
 * decorations and floor barriers. The stream has no field tags, so Serialize and Deserialize walk
 * the same fields in the same order. Any added, removed or reordered field must change both
 * methods together and makes earlier data unreadable. Each Opt_GameObject is read back through its
 * own Deserialize.
 */
using UnityEngine;
using DataModel;
public class Opt_Straight : ISerializable{
	/// <summary>
	/// The default of 95 applies only to instances built in code; Deserialize always overwrites it
	/// with the stored value.
	/// </summary>
	public int StraightLength = 95;
	public int Usage;
	/// <summary>
	/// The arrays below are written with an Int32 count, where -1 stands for null, so null and
	/// empty lists stay distinct after reading.
	/// </summary>
	public Opt_GameObject[] PlayerRevivePosition;
	public Opt_GameObject[] Coins;
	/// <summary>
	/// Single placements carry a signed-byte presence marker and can be null.
	/// </summary>
	public Opt_GameObject Item_BaoXiangPosition;
	public Opt_GameObject Item_CiTiePosition;
	public Opt_GameObject[] ShiQiao_Normals;
	public Opt_GameObject[] ShiQiao_DuanCen;
	public Opt_GameObject[] ShiQiao_ShiZhuTiao;
	public Opt_GameObject[] ShiQiao_ShiZhuHua;
	public Opt_GameObject[] ShiQiao_ShuZhuang;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenStart;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenMiddle;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenEnd;
	public Opt_GameObject[] MuQiao_Normals;
	public Opt_GameObject[] MuQiao_DuanCen;
	public Opt_GameObject[] MuQiao_ShuiChe;
	public Opt_GameObject[] MuQiao_BanChe;
	public Opt_GameObject[] ShiTai_Normal;
	public Opt_GameObject[] ShiTai_DuanCen;
	public Opt_GameObject[] ShiTai_ZhuZi;
	public Opt_GameObject[] ZhuangShi_HeHua;
	public Opt_GameObject[] ZhuangShi_DengTa;
	public Opt_GameObject[] ZhuangShi_ShuiSong;
	public Opt_GameObject[] ZhuangShi_ZhuZi;
	public Opt_GameObject[] ZhuangShi_ShuZhuang;
	public Opt_GameObject[] ZhuangShi_DengLong;
	public Opt_GameObject[] FloorBarriers;
	public Opt_Straight ()
	{
	}
	
	public ISerializable New(){
		return new Opt_Straight();
	}
	
	public void Serialize(Writer w){
		// Both integers are written as four-byte Int32 values with no marker.
		w.Write(StraightLength);
		w.Write(Usage);
		w.Write(PlayerRevivePosition);
		w.Write(Coins);
		// These two single entries sit between the coin list and the bridge lists. Deserialize
		// reads them at the same point with Read rather than ReadArray.
		w.Write(Item_BaoXiangPosition);
		w.Write(Item_CiTiePosition);
		w.Write(ShiQiao_Normals);
		w.Write(ShiQiao_DuanCen);
		w.Write(ShiQiao_ShiZhuTiao);
		w.Write(ShiQiao_ShiZhuHua);
		w.Write(ShiQiao_ShuZhuang);
		w.Write(ShiQiao_PinJieDuanCenStart);
		w.Write(ShiQiao_PinJieDuanCenMiddle);
		w.Write(ShiQiao_PinJieDuanCenEnd);
		w.Write(MuQiao_Normals);
		w.Write(MuQiao_DuanCen);
		w.Write(MuQiao_ShuiChe);
		w.Write(MuQiao_BanChe);
		w.Write(ShiTai_Normal);
		w.Write(ShiTai_DuanCen);
		w.Write(ShiTai_ZhuZi);
		w.Write(ZhuangShi_HeHua);
		w.Write(ZhuangShi_DengTa);
		w.Write(ZhuangShi_ShuiSong);
		w.Write(ZhuangShi_ZhuZi);
		w.Write(ZhuangShi_ShuZhuang);
		w.Write(ZhuangShi_DengLong);
		w.Write(FloorBarriers);
	}

	
	public void Deserialize(Reader r){
		StraightLength = r.ReadInt();
		Usage = r.ReadInt();
		// The new Opt_GameObject only supplies the element type; ReadArray makes a fresh one for
		// each element.
		PlayerRevivePosition = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		Coins = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		Item_BaoXiangPosition = (Opt_GameObject)r.Read(new Opt_GameObject());
		Item_CiTiePosition = (Opt_GameObject)r.Read(new Opt_GameObject());
		ShiQiao_Normals = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShiZhuTiao = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShiZhuHua = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShuZhuang = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenStart = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenMiddle = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenEnd = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_Normals = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_ShuiChe = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_BanChe = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiTai_Normal = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiTai_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiTai_ZhuZi = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_HeHua = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_DengTa = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ShuiSong = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ZhuZi = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ShuZhuang = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_DengLong = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		// This must stay the last read, because FloorBarriers is the last write.
		FloorBarriers = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
	}
}
