using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 rotateDir;

	Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.Rotate (rotateDir*Time.deltaTime);
	}
}
