using UnityEngine;

public class NotAllowedMoveTextBehavior : MonoBehaviour {

    public Vector2 Pos;
    public bool Show;
    public readonly Vector2 HidePos = new Vector2(-1000, -10000);

	// Use this for initialization
	void Start () {
        // Keep the editor position so the text can come back after being parked far off screen at
        // HidePos.
        Pos = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (Show) {
            gameObject.transform.position = Pos;
        } else {
            gameObject.transform.position = HidePos;
        }
	}
}
