/*
 * Serializable description of one scene setup, made of three enable flags, five transition road
 * lists, three road lists and three single Opt_Straight entries. The format stores no field names.
 * Serialize and Deserialize must therefore visit the fields in exactly the same order with
 * matching types. Reordering either side breaks reading of existing data.
 */
using UnityEngine;
using DataModel;
public class Opt_ScenceConfig : ISerializable{
	public bool EnableShiQiao;
	public bool EnableShiTai;
	public bool EnableMuQiao;
	public Opt_Straight[] Transition_ShiQiaoToMuQiao;
	public Opt_Straight[] Transition_ShiQiaoToShiTai;
	public Opt_Straight[] Transition_MuQiaoToShiQiao;
	public Opt_Straight[] Transition_ShiTaiToMuQiao;
	public Opt_Straight[] Transition_ShiTaiToShiQiao;
	public Opt_Straight[] ShiQiaoRoads;
	public Opt_Straight[] ShiTaiRoads;
	public Opt_Straight[] MuQiaoRoads;
	public Opt_Straight ShiQiao_T1;
	public Opt_Straight MuQiao_T1;
	public Opt_Straight ShiTai_T1;
	/// <summary>
	/// Leaves every field at its default until Deserialize fills it.
	/// </summary>
	public Opt_ScenceConfig ()
	{
	}
	
	public ISerializable New(){
		return new Opt_ScenceConfig();
	}
	
	public void Serialize(Writer w){
		w.Write(EnableShiQiao);
		w.Write(EnableShiTai);
		w.Write(EnableMuQiao);
		w.Write(Transition_ShiQiaoToMuQiao);
		w.Write(Transition_ShiQiaoToShiTai);
		w.Write(Transition_MuQiaoToShiQiao);
		w.Write(Transition_ShiTaiToMuQiao);
		w.Write(Transition_ShiTaiToShiQiao);
		w.Write(ShiQiaoRoads);
		w.Write(ShiTaiRoads);
		w.Write(MuQiaoRoads);
		w.Write(ShiQiao_T1);
		w.Write(MuQiao_T1);
		w.Write(ShiTai_T1);
	}
	
	public void Deserialize(Reader r){
		EnableShiQiao = r.ReadBool();
		EnableShiTai = r.ReadBool();
		EnableMuQiao = r.ReadBool();
		// The fresh Opt_Straight is only a prototype for the element type; ReadArray creates a new
		// instance for each element.
		Transition_ShiQiaoToMuQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiQiaoToShiTai = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_MuQiaoToShiQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiTaiToMuQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiTaiToShiQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		ShiQiaoRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		ShiTaiRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		MuQiaoRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		// Single straights carry a presence marker, so a null field reads back as null.
		ShiQiao_T1 = (Opt_Straight)r.Read(new Opt_Straight());
		MuQiao_T1 = (Opt_Straight)r.Read(new Opt_Straight());
		ShiTai_T1 = (Opt_Straight)r.Read(new Opt_Straight());
	}
}
