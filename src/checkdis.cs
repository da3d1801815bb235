/*
 * Logs one message on Awake and another on Start.
 */
using UnityEngine;

public class checkdis : MonoBehaviour {

	void Start () {
        Debug.Log("active");	
	}
    void Awake()
    {
        Debug.Log("active3");
    }
}
