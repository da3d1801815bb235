using UnityEngine;

/// <summary>
/// Keeps the roulette ball on the number the wheel stopped at: once roulette.letsgob names the target, the ball follows it every frame.
/// </summary>
public class move : MonoBehaviour {
	public GameObject targetb;

	void Update () {
		if(targetb!=null){
			transform.position=targetb.transform.position;
		}
	}
}
