using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToGame : MonoBehaviour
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
		// Loads by name, so the scene must be listed in the build settings.
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
	}
}
