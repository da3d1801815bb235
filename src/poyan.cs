/*
 * Holds references to lobby UI pieces; diactive makes every Button in diact non-interactive.
 */
using UnityEngine;
using UnityEngine.UI;
public class poyan : MonoBehaviour {
	public Image[] led;
	public Text gamenumber;
	public GameObject[] avatar;
	public bool Enlanguege;
	public bool Falanguee;
	public GameObject[] musicbtn;
	public GameObject[] soundbtn;
	public GameObject[] diact;
	public void diactive(){
		for(int i=0;i<diact.Length;i++){
			// Each diact entry must carry a Button component.
			diact[i].GetComponent<Button>().interactable = false;
		}
	}
}
