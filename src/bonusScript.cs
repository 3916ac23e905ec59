using UnityEngine;

public class bonusScript : MonoBehaviour {

	public enum BonusType { rocket, health }

	public BonusType bonusType;

	// Hit points that a health bonus gives.
	public float healthUp = 300;
}
