/*
 * Main menu button handlers: open play selection, open options, or quit the application.
 */
using UnityEngine;

public class StartMenuFunction : MonoBehaviour {
	
	public void playButtonPressed(){
		Application.LoadLevel ("1.2.PlaySelection");
	}
	public void optionButtonPressed(){
		Application.LoadLevel ("1.5.OptionScene");
	}
	public void quitButtonPressed(){
		Application.Quit ();
	}
}
