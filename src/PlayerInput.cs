/*
 * Holds a single lane index, 0 to 7, stepped by the up and down arrow keys while GameController is
 * not paused; GameController reads it to place its cursor. A second instance removes only its own
 * component.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour 
{
	private Vector2 fingerStartPos = Vector2.zero;
	float minSwipeDist = 50.0f;
	float maxSwipeTime = 0.5f;
	float fingerStartTime;
	bool isSwipe;

	const int _minLane = 0;
	const int _maxLane = 7;

	int _lane;
	static PlayerInput _instance;

	Vector2 _position;

	public Transform activeLane;


	public static PlayerInput instance
	{
		get
		{
			return _instance;
		}
	}

	public int lane
	{
		get
		{
			return _lane;
		}
	}

	public Vector2 position
	{
		get
		{
			return _position;
		}
	}

	void Awake()
	{
		if (_instance != null)
		{
			Destroy(this);
			return;
		}
		_instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!GameController.instance.pause)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				// Clamping makes presses past lane 0 or lane 7 do nothing.
				_lane = Mathf.Clamp(_lane + 1, _minLane, _maxLane);
			}

			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				_lane = Mathf.Clamp(_lane - 1, _minLane, _maxLane);
			}
		}
	}
}
