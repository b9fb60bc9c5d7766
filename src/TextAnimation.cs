/*
 * Blinks a platform's multiplier text, tracks whether something is inside its trigger, and holds
 * the platform's in-game flag and point value, which Engine reads to score a landing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour {

	public Text textObject;
	float countDown							= 0.6f;
	bool colliding = false;
	[SerializeField]
	private bool inGame;
	[SerializeField]
	private int pointValue;
	public GameObject referenceSphere;

	// Use this for initialization
	void Start () {
		textObject = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		countDown -= Time.deltaTime;
		if (countDown <= 0) {
			// Toggles the alpha between fully opaque and fully transparent every 0.6 seconds.
			countDown = 0.6f;
			if (textObject.color.a == 0) {
				textObject.color = new Color32 (255, 255, 255, 255);
			} else {
				textObject.color = new Color32 (255, 255, 255, 0);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		colliding = true;
	}
		
	void OnTriggerExit(Collider other){
		colliding = false;
	}

	/// <summary>
	/// The text component is looked up here as well, because Prepare can run before Start.
	/// </summary>
	public void Prepare(bool inGame) { 
		this.inGame = inGame;
		if (textObject == null) { textObject = gameObject.GetComponent<Text>();}
		textObject.enabled = inGame;
		if (inGame) {
			// The integer range gives 2 to 5, and a 5 is rerolled once. That makes 5 a 1/16
			// chance, while 2, 3 and 4 each have a 5/16 chance.
			int pointValue = Random.Range (2, 6);
			if (pointValue >= 5) {
				pointValue = Random.Range (2, 6);
			} 
			this.pointValue = pointValue;
			textObject.text = pointValue + "x";
		} else {
			this.pointValue = 0;
		}
	}

	public bool getColliding(){ return colliding; }
	public bool isItInGame () { return inGame; }
	public int getPointValue() { return pointValue; }
	/// <summary>
	/// Used by the city copies to mirror a platform; when not in game the text is hidden and the
	/// stored value is left unchanged.
	/// </summary>
	public void setPointValue(int pointValue, bool inGame) {
		if (textObject == null) { textObject = gameObject.GetComponent<Text>();}
		textObject.enabled = inGame;
		if (inGame) {
			this.pointValue = pointValue;
			textObject.text = pointValue + "x";
		}
	}
}
