/*
 * When a Car-tagged collider enters the trigger, moves the shared exploder here, copies this
 * object's force, radius and fragment settings onto it, and explodes.
 */
using UnityEngine;

namespace Exploder.Demo{
	public class billboardDestroyScript : MonoBehaviour {
	
		public ExploderObject exploder;
		public float force = 10;
		public float radius = 10;
		public int fragments = 10;
	
		void Start () {
			// Overrides any inspector-assigned exploder with the one on the object named Exploder.
			GameObject result = GameObject.Find("Exploder");
			exploder = result.GetComponent<ExploderObject>();
		}
		
		void Update () {
		}
		void OnTriggerEnter (Collider col){
			if (col.tag == "Car"){
				exploder.transform.position = transform.position;
				exploder.Force = force;
				exploder.TargetFragments = fragments;
				exploder.Radius = radius;
				exploder.UseForceVector = true;
				exploder.Explode();
			}
		}
	}

}
