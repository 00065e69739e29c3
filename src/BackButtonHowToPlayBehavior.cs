using UnityEngine;

public class BackButtonHowToPlayBehavior : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ReturnToGame()
	{
		// "MainGame" must match a scene name included in the build settings.
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
	}
}
