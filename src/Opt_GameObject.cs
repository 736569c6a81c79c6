using UnityEngine;
using DataModel;
/// <summary>
/// One placement on a straight segment: where the object stands and how it is turned.
/// </summary>
public class Opt_GameObject : ISerializable {
	public Opt_Vector3 Position;
	public Opt_Vector3 Rotation;
	public Opt_GameObject(){
	
	}
	
	public ISerializable New(){
		return new Opt_GameObject();
	}
	
	/// <summary>
	/// Each vector is written as a nested object, so a null one is kept as null.
	/// </summary>
	public void Serialize(Writer w){
		w.Write(Position);
		w.Write(Rotation);
	}
	
	public void Deserialize(Reader r){
		Position = (Opt_Vector3)r.Read(new Opt_Vector3());
		Rotation = (Opt_Vector3)r.Read(new Opt_Vector3());
	}
}
