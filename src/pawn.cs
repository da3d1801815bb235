/*
 * dead hands this pawn to its deadbox row and snaps it onto that row's top slice. endcolor freezes
 * its animation.
 */
using UnityEngine;
public class pawn : MonoBehaviour {
	public string color;
	public GameObject deadbox;
	void Start () {
	}
	public void dead(){
		deadbox.GetComponent<row> ().movein (this.gameObject);
		// This runs after movein, so lastslice is the slot the pawn was just stored in.
		gameObject.transform.position = deadbox.GetComponent<row>().lastslice().transform.position;
	}
	public void endmove(){

	}
	public void endcolor(){
		this.gameObject.GetComponent<Animation> ().enabled = false;
	}
	public void nop(){
			}
}
