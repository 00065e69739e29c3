using UnityEngine;

public class ExitButtonBehaviour : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ExitGame()
    {
        // Application.Quit is ignored in the Unity editor and closes built players only.
        Application.Quit();
    }
}
