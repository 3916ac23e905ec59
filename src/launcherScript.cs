using UnityEngine;

public class launcherScript : MonoBehaviour {

	public int rocketsCount;
}
