using UnityEngine;

/// <summary>
/// The end-of-game box: set(1) shows the win picture, set(0) the loss one.
/// </summary>
public class winlossbox : MonoBehaviour {
	public GameObject[] box;

	public void set(int win){
		for(int i=0;i<box.Length;i++){
			box[i].SetActive(i==win);
		}
	}
}
