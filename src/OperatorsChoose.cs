/*
 * Shows the pay tip for the amount in Pay. SetOP compares the given string with three operator
 * names, but within each Pay value every branch does the same thing.
 */
using UnityEngine;

public class OperatorsChoose : MonoBehaviour {
	public const string chinaMobile = "ChinaMobile";
	public const string chinaUnicom = "ChinaUnicom";
	public const string chinaTelecom = "ChinaTelecom";
	public GameObject PayTip_4_2;
	public GameObject PayTip_4_4;
	public GameObject PayTip_4_1;
	
	public GameObject PayTip_2_2;
	public GameObject PayTip_2_1;
	
	public GameObject PayTip_6_6;
	
	/// <summary>
	/// Only 2, 4 and 6 are handled; any other value makes SetOP change nothing.
	/// </summary>
	public int Pay;
	/// <summary>
	/// The comparison is by string value. A null or unknown name falls to the last else of its
	/// group and gets the same result as a known operator.
	/// </summary>
	public void SetOP(string ot) {
		// Pay 4 shows PayTip_4_4 and hides PayTip_4_1 and PayTip_4_2.
		if(Pay == 4){
			if(ot == chinaMobile){
				PayTip_4_1.SetActiveRecursively(false);
				PayTip_4_2.SetActiveRecursively(false);
				PayTip_4_4.SetActiveRecursively(true);
				return;
			}else if(ot == chinaUnicom){
				PayTip_4_1.SetActiveRecursively(false);
				PayTip_4_2.SetActiveRecursively(false);
				PayTip_4_4.SetActiveRecursively(true);
				return;
			}else if(ot == chinaTelecom){
				PayTip_4_1.SetActiveRecursively(false);
				PayTip_4_2.SetActiveRecursively(false);
				PayTip_4_4.SetActiveRecursively(true);
				return;
			}else{
				PayTip_4_1.SetActiveRecursively(false);
				PayTip_4_2.SetActiveRecursively(false);
				PayTip_4_4.SetActiveRecursively(true);
			}
		}else if(Pay == 2){
			if(ot == chinaMobile){
				PayTip_2_2.SetActiveRecursively(true);
				PayTip_2_1.SetActiveRecursively(false);
				return;
			}else if(ot == chinaUnicom){
				PayTip_2_2.SetActiveRecursively(true);
				PayTip_2_1.SetActiveRecursively(false);
				return;
			}else if(ot == chinaTelecom){
				PayTip_2_2.SetActiveRecursively(true);
				PayTip_2_1.SetActiveRecursively(false);
				return;
			}else{
				PayTip_2_2.SetActiveRecursively(true);
				PayTip_2_1.SetActiveRecursively(false);
			}
		}else if(Pay == 6){
			if(ot == chinaMobile){
				PayTip_6_6.SetActiveRecursively(true);
				return;
			}else if(ot == chinaUnicom){
				PayTip_6_6.SetActiveRecursively(true);
				return;
			}else if(ot == chinaTelecom){
				PayTip_6_6.SetActiveRecursively(true);
				return;
			}else{
				PayTip_6_6.SetActiveRecursively(true);
			}
		}
	}
}
