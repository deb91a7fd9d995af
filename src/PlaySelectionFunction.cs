/*
 * Button handlers for the mode menu, each loading one scene; endless mode first resets endless
 * state and sets the hint scene's levelToLoad to 2.
 */
using UnityEngine;

public class PlaySelectionFunction : MonoBehaviour {
	public void classicButtonPressed(){
		Application.LoadLevel ("1.3.StageSelection");
	}
	public void endlessButtonPressed(){
		EndlessStatic.newEndless ();
		EndlessStatic.nextStage ();
		HintSceneScript.levelToLoad = 2;
		Application.LoadLevel ("2.0.HintScene");
	}
	public void shopButtonPressed(){
		Application.LoadLevel ("1.4.ShopBomber");
	}
	public void backButtonPressed(){
		Application.LoadLevel ("1.1.MainMenu");
	}
	public void proShopButtonPressed(){
		Application.LoadLevel("1.4.2.ProShop");
	}
}
