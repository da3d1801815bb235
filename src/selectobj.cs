/*
 * Empty component with no behaviour in Start or Update.
 */
using UnityEngine;

public class selectobj : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
