/*
 * Each frame, rotates the pointer about Z by value times 213 degrees.
 */
using UnityEngine;

public class Dashboard : MonoBehaviour {

	public float value ;

	public Transform pointer;

	float maxValue = 213;

	void Update(){
		pointer.localEulerAngles = new Vector3(0,0,maxValue*value);
	}
}
