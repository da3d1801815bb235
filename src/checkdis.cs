using UnityEngine;

public class checkdis : MonoBehaviour {

    /// <summary>
    /// Awake logs "active3" before Start logs "active".
    /// </summary>
    public checkdis()
    {
    }
	void Start () {
        Debug.Log("active");	
	}
    void Awake()
    {
        Debug.Log("active3");
    }
}
