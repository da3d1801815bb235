/*
 * Forces the attached camera to a 16:9 aspect ratio when it wakes.
 */
using UnityEngine;

public class camera_control : MonoBehaviour {


	void Awake(){
        GetComponent<Camera>().aspect = (16f / 9f);
	}


}
