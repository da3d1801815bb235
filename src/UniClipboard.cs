using UnityEngine;
/// <summary>
/// Easy clipboard copy and paste.
/// </summary>
public class UniClipboard {
	private static IBoard _board;
	
	private static IBoard board {
		get{
			if (_board == null) {
#if UNITY_ANDROID && !UNITY_EDITOR
				_board = new AndroidBoard();
#else
				_board = new EditorBoard();
#endif
			}
			return _board;
		}
	}
	
	/// <summary>
	/// Sets the clipboard text.
	/// </summary>
	/// <param name="str">Text.</param>
	public static void SetText (string str){
		board.SetText(str);
	}
	
	/// <summary>
	/// Gets the clipboard text.
	/// </summary>
	public static string GetText (){
		return board.GetText();
	}
}

//=========================================
// Editor
//=========================================

internal class EditorBoard : IBoard {

	public void SetText(string str){
		GUIUtility.systemCopyBuffer = str;
	}
	
	public string GetText(){
		return GUIUtility.systemCopyBuffer;
	}
}

//=========================================
// Android
//=========================================

internal class AndroidBoard : IBoard {
	AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");
	
	public void SetText(string str){
		cb.CallStatic("setText", str);
	}
	
	public string GetText(){
		return cb.CallStatic<string>("getText");
	}
}
