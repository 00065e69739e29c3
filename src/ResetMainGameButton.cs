/*
 * Restarts the main game: it reloads the scene, resets the rules and applies the options'
 * first-player switch. It also shows an advertisement on every other restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using CramGame_Domineering;

public class ResetMainGameButton : MonoBehaviour {

    private static int _adCount = 0; 

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ResetGame() {
        // LoadScene takes effect on a later frame, so the rule and option changes below run before
        // the new scene's objects start.
        SceneManager.LoadScene("MainGame");

        GlobalObjectsBehaviour.Singleton.GameRules.Reset();
        GlobalObjectsBehaviour.Singleton.GameOptions.SwitchPlayerThatMovesFirst();
        GlobalObjectsBehaviour.Singleton.GameRules.SetFirstPlayerToMove(GlobalObjectsBehaviour.Singleton.GameOptions.PlayerToMoveFirst);

        // The count starts at 0, so restarts 1, 3, 5 and so on show an ad.
        if (_adCount % 2 == 0) {
            Advertisement.Show();
        }

        _adCount++;
    }
}
