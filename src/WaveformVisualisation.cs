/*
 * Draws an audio clip's samples as a world-space LineRenderer polyline. Init adds the renderer and
 * caches the transform, LoadData reads the samples, and TransformPoints maps them to world
 * positions. Update redraws only when the transform's matrix differs from the one cached at the
 * last draw.
 */
using UnityEngine;

public class WaveformVisualisation : MonoBehaviour {

	public AudioClip audio;
	float quality = 0.75f;			// Range 0.0 - 1.0

	private LineRenderer _lineRenderer;
	private float[] _data;

	Transform _transform;

	Matrix4x4 _localMatrix;

	// Use this for initialization
	void Start () 
	{
		// Initialise our linerenderer
		Init();



		// Pass data to our array
		if (audio != null)
		{
			// Set an array to the appropriate size
			_data = new float[audio.samples];

			audio.GetData(_data, 0);
		}




		if (audio != null && 
		    _localMatrix != _transform.worldToLocalMatrix)
		{
			TransformPoints();
		}
	}

	void Update()
	{
	
		if (audio != null && 
		    _localMatrix != _transform.worldToLocalMatrix)
		{
			TransformPoints();
		}


	}

	public void LoadData()
	{
		_data = new float[audio.samples];
		
		// Pass data to our array
		Debug.Log("Getting data");
		audio.GetData(_data, 0);
	}

	public void Init()
	{
		// Initialise our line renderer's atributes
		if (_lineRenderer == null)
		{
			_lineRenderer = gameObject.AddComponent<LineRenderer> ();
			_lineRenderer.SetWidth(0.01f, 0.01f);
			_lineRenderer.useWorldSpace = true;
		}

		_transform = GetComponent<Transform>();
	}

	public void TransformPoints()
	{
		Debug.Log("Transforming points");




		int numPoints = audio.samples;
		int resample = (int)(numPoints * quality);

		Vector3[] points = new Vector3[resample];


		_lineRenderer.SetVertexCount(resample);

		for (int i = 0; i < resample; i ++) 
		{
			// Point i takes sample (int)(i / quality); with 0.75, points 0 to 3 read samples 0, 1,
			// 2 and 4. The x value is the point index before the transform's scale.
			points[i] = _transform.TransformPoint(new Vector2(i, _data[(int)(i * (1f/quality))]));
		}


		_lineRenderer.SetPositions(points);

		_localMatrix = _transform.worldToLocalMatrix;


	}
}
