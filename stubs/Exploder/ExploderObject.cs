// Stand-in for the mesh-shattering asset, which can't be had here. Explode() puts out each active
// object tagged "Exploder" within Radius and leaves TargetFragments plain fragments in its place,
// each sent outward at Force.
using UnityEngine;

namespace Exploder
{
	public class ExploderObject : MonoBehaviour
	{
		public float Force;
		public int TargetFragments;
		public float Radius;
		public bool UseForceVector;

		public void Explode()
		{
			foreach (GameObject target in GameObject.FindGameObjectsWithTag("Exploder"))
			{
				if (Vector3.Distance(target.transform.position, transform.position) > Radius)
					continue;
				target.SetActive(false);
				for (int i = 0; i < TargetFragments; i++)
				{
					GameObject fragment = new GameObject("fragment");
					fragment.transform.position = target.transform.position;
					float angle = i * 360f / TargetFragments * Mathf.Deg2Rad;
					fragment.AddComponent<Rigidbody>().velocity = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * Force;
				}
			}
		}
	}
}
