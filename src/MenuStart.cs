/*
 * Menu button handler; LoadMenu switches to the "Menu" scene, and the per-frame hooks do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuStart : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
    }
	
	
    void Update () {
    }

    public void LoadMenu() {
        SceneManager.LoadScene("Menu");
    }
}
