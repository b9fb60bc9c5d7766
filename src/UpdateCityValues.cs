/*
 * Copies the point value and in-game flag of Engine's platforms onto this city's matching texts,
 * so the mirrored city shows the same multipliers.
 */
using UnityEngine;

public class UpdateCityValues : MonoBehaviour {

	public TextAnimation[] textAnimationList;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateTexts() {
		Engine sceneController = GameObject.Find ("SceneController").GetComponent<Engine> ();
		// Matching is by index, so textAnimationList must be no longer than Engine's landingPlaces
		// and in the same order.
		for(int i = 0; i < textAnimationList.Length; i++) {
			textAnimationList [i].setPointValue(
				sceneController.landingPlaces[i].getPointValue(), 
				sceneController.landingPlaces[i].isItInGame()
			);
		}
	}
}
