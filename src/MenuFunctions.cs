/*
 * Button handlers that swap which menu objects are visible. Play adds scene 2 on top of the
 * current one and shows the in-game controls, ShowMenu toggles the to-menu button together with
 * GameController's pause, and the About pair swap the about text with the main buttons.
 */
using UnityEngine;

public class MenuFunctions : MonoBehaviour {

		public GameObject _PlayBtn;
		public GameObject _ExitBtn;
		public GameObject _ToMenuBtn;
		public GameObject _ShowMenuBtn;
		public GameObject _SliderGroup;
		public GameObject _AboutBtn;
		public GameObject _AboutText;

		public void Quit()
		{
			Application.Quit();
		}

		public void Play()
		{
		Application.LoadLevelAdditive (2);
		_PlayBtn.SetActive(false);
			_ExitBtn.SetActive(false);
			_ShowMenuBtn.SetActive(true);
		_SliderGroup.SetActive(true);
		_AboutBtn.SetActive(false);
			
		}

public void ShowMenu()
{
	if (_ToMenuBtn.activeSelf)
	{
		_ToMenuBtn.SetActive(false);
		GameController.instance.pause = false;
	}
	else
	{
		_ToMenuBtn.SetActive(true);
		GameController.instance.pause = true;
	}
	}
	
public void ToMenu()
{
		// Loads scene 1 alone, replacing the additively loaded game.
		Application.LoadLevel (1);
}

public void ToAbout()
{
	_AboutText.SetActive(true);
	_PlayBtn.SetActive(false);
	_ExitBtn.SetActive(false);
	_AboutBtn.SetActive(false);
}

		public void BackFromAbout()
		{
		_AboutText.SetActive(false);
			_PlayBtn.SetActive(true);
			_ExitBtn.SetActive(true);
			_AboutBtn.SetActive(true);
		}

		
		void Start () {

			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
}
