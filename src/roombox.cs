using UnityEngine;
using UI = UnityEngine.UI;

/// <summary>
/// Holds a room's hand, price and comm, and shows price with a " T" suffix and hand as the count.
/// </summary>
public class roombox : MonoBehaviour {
	public int hand;
	public int price;
	public int comm;
	public int con;
	public UI.Text [] tx;
	public void set(int Hand,int Price,int Comm){
		hand = Hand;
		price = Price;
		comm = Comm;
		tx[0].text = price.ToString()+" T";
		tx[1].text = hand.ToString();
	}
}
