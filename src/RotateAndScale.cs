using UnityEngine;

/// <summary>
/// Spins at 15 degrees per second and sets the scale from the frame time.
/// </summary>
public class RotateAndScale : MonoBehaviour 
{
	float _angularSpeed = 15f;

	Transform _transform;
	Vector3 _originalScale;

	float _scale;

	// Use this for initialization
	void Start () 
	{
		_transform = GetComponent<Transform>();
		_originalScale = _transform.localScale;
	}


	// Update is called once per frame
	void Update () 
	{
		_transform.Rotate(Vector3.forward, (_angularSpeed) * Time.deltaTime);

		// Based on Time.deltaTime, not elapsed time, so this yields about 1.05 at 60 fps (sin 0.05
		// + 1) and changes only with the frame rate.
		_scale = Mathf.Sin(Time.deltaTime * 3) + 1;
		_transform.localScale = _originalScale * _scale;
	}
}
