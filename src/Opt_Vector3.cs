/*
 * Stores a vector as three floats. Each float is widened to double by the Write(double) overload,
 * so it takes eight bytes, and it is narrowed back to float on read.
 */
using UnityEngine;
using DataModel;
public class Opt_Vector3 : ISerializable {
	public float X;
	public float Y;
	public float Z;
	public Opt_Vector3(){
	
	}
	
	public ISerializable New(){
		return new Opt_Vector3();
	}
	
	public void Serialize(Writer w){
		w.Write(X);
		w.Write(Y);
		w.Write(Z);
	}
	
	public void Deserialize(Reader r){
		X = (float)r.ReadDouble();
		Y = (float)r.ReadDouble();
		Z = (float)r.ReadDouble();
	}
}
