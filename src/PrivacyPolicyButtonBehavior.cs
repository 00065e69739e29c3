using UnityEngine;
using UnityEngine.EventSystems;

public class PrivacyPolicyButtonBehavior : MonoBehaviour, IPointerDownHandler{

    // Use this for initialization
    void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void OpenPrivacyPolicy() {
        Application.OpenURL("https://unity3d.com/legal/privacy-policy");
    }

    /// <summary>
    /// Fires on pointer down rather than on a full click, so it opens on press.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        OpenPrivacyPolicy();
    }
}
