/*
 * Shows the version text from the Root/Version node of the HD3DVersion XML resource. It hides the
 * Version and HD3D texts whenever they sit below y -1003.85.
 */
using UnityEngine;
using System.Xml;

public class ez_Help : MonoBehaviour {
	public TextMesh Version;
	public TextMesh HD3D;

	// Use this for initialization
	void Start () {
		TextAsset xmlText = Resources.Load("HD3DVersion") as TextAsset;
		XmlDocument xmlDocument =  new XmlDocument();
		xmlDocument.LoadXml(xmlText.text);
		Version.text = xmlDocument.SelectSingleNode("//Root/Version").InnerText;
	}
	
	// Update is called once per frame 
	void Update () {
		if (HD3D != null) {
			// This is checked every frame, so raising the text back above the threshold shows it
			// again.
			if (HD3D.transform.position.y < -1003.85f ) {
	            HD3D.gameObject.active = false;
	        }else{
				HD3D.gameObject.active = true;
	        }
		}
        if (Version.transform.position.y < -1003.85f )
        {
			Version.gameObject.active = false;
        }else{
			Version.gameObject.active = true;
        }
	}
}
