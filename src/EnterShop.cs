/*
 * While the player stands in this trigger, shows the first child and makes the joystick button
 * open the shop panel. On exit it hides the child and restores the joystick's normal bindings.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class EnterShop : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // The joystick's usual bindings are removed first, so a press only opens the shop
            // while the player is inside.
            JoyStick.GetInstance().RemoveBinding();
            JoyStick.GetInstance().easyButton.onDown.AddListener(onClickBtn);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            transform.GetChild(0).gameObject.SetActive(false);
            // RemoveAllListeners clears every listener on the button, not just onClickBtn. Binding
            // then sets the joystick's handlers up again.
            JoyStick.GetInstance().easyButton.onDown.RemoveAllListeners();
            JoyStick.GetInstance().Binding();
        }
    }


    public void onClickBtn() {
        UIShopPanel ui_runtime = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIShopPanel>();
        ui_runtime.Appear();
    }
}
