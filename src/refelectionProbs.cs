/*
 * Creates one reflection probe at start, with resolution 256 and a 10-unit box placed at world
 * position (10, 0, 0).
 */
using UnityEngine;

public class refelectionProbs : MonoBehaviour {

	// Use this for initialization
	void Start () {
			GameObject goReflectionProbe = new GameObject("The Reflection Probe");
			ReflectionProbe probes = goReflectionProbe.AddComponent<ReflectionProbe>();
			probes.resolution = 256;
			probes.size = new Vector3(10f, 10f, 10f);
			goReflectionProbe.transform.position = new Vector3(10f, 0f, 0f);
	}
}
