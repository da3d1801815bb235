using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The game server's websocket: connection() opens it at websaddress, SendData sends a text, and every text that arrives
/// is handed to geteventdata.getdata during the game's own frame.
/// </summary>
public class websocket : MonoBehaviour {
	public string websaddress;
	public string httpaddress;
	protected ClientWebSocket socket;
	ConcurrentQueue<string> inbox = new ConcurrentQueue<string>();
	Task sending = Task.CompletedTask;

	public void connection(){
		socket = new ClientWebSocket();
		sending = open(socket, websaddress);
	}
	async Task open(ClientWebSocket ws, string address){
		try {
			await ws.ConnectAsync(new Uri(address), CancellationToken.None);
		} catch (Exception e) {
			Debug.Log("websocket " + address + ": " + e.Message);
			return;
		}
		_ = receive(ws);
	}
	async Task receive(ClientWebSocket ws){
		byte[] buffer = new byte[8192];
		MemoryStream message = new MemoryStream();
		try {
			while (ws.State == WebSocketState.Open) {
				WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				if (r.MessageType == WebSocketMessageType.Close) {
					break;
				}
				message.Write(buffer, 0, r.Count);
				if (r.EndOfMessage) {
					inbox.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
					message.SetLength(0);
				}
			}
		} catch (Exception e) {
			Debug.Log("websocket closed: " + e.Message);
		}
	}
	public void SendData(string s){
		if (socket == null) {
			Debug.Log("websocket not open, not sent: " + s);
			return;
		}
		lock (inbox) {
			sending = send(sending, socket, s);
		}
	}
	// Sends wait for the connection and for the send before them: a websocket takes one send at a time.
	async Task send(Task before, ClientWebSocket ws, string s){
		await before;
		try {
			await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(s)), WebSocketMessageType.Text, true, CancellationToken.None);
		} catch (Exception e) {
			Debug.Log("websocket send failed: " + e.Message);
		}
	}
	protected virtual void Update () {
		string s;
		while (inbox.TryDequeue(out s)) {
			deliver(s);
		}
	}
	protected virtual void deliver(string s){
		GameObject.Find("controler").GetComponent<geteventdata>().getdata(s);
	}
}
