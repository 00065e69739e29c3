using UnityEngine;
using UnityEngine.UI;
using static GlobalFunctions;

/// <summary>
/// Holds no logic; both Start and Update are empty.
/// </summary>
public class PlayerNameTextBehavior : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
		
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
