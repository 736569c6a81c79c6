/*
 * Root container holding an array of scene configurations, stored as one counted array with a null
 * marker per element.
 */
using UnityEngine;
using DataModel;
public class Opt_ScenceConfigs : ISerializable{
	public Opt_ScenceConfig[] Configs;
	public Opt_ScenceConfigs ()
	{
	}
	
	public ISerializable New(){
		return new Opt_ScenceConfigs();
	}
	
	public void Serialize(Writer w){
		w.Write(Configs);
	}
	
	public void Deserialize(Reader r){
		Configs = (Opt_ScenceConfig[])r.ReadArray(new Opt_ScenceConfig());
	}
}
