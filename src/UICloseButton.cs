using UnityEngine;
using UnityEngine.UI;

public class UICloseButton : MonoBehaviour {

    private Button button_close;
    // Use this for initialization
    void Start () {

        button_close = this.gameObject.GetComponent<Button>();
        button_close.onClick.AddListener(CloseParentPanel);
    }
    /// <summary>
    /// Hides the grandparent, so the button must sit exactly two levels below the panel root.
    /// </summary>
    void CloseParentPanel()
    {
        (this.transform.parent.parent).gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
