/*
 * Switches emission on or off for one Trail per frame, cycling by frame count through the Trails
 * found at start.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TestBenchmarkTrail : MonoBehaviour {

	Trail[] trails;

	// Use this for initialization
	void Start () 
	{
		trails = FindObjectsOfType<Trail>();
	}

	void Update()
	{
		int t = Time.frameCount%trails.Length;
		trails[t].Emit = !trails[t].Emit;
	}

}
