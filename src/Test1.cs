/*
 * Button handler that gets the pass panel from the UI manager singleton, initializes it with null
 * and shows it.
 */
using UnityEngine;
using X.Tools;
using X.UI;

public class test1 : MonoBehaviour
{
	public void onclick ()
	{
        UIPassPanel uiPassPanel = XSingleton<XUIManager>.Instance.GetUI<UIPassPanel>();
        uiPassPanel.Init(null);
        uiPassPanel.Appear();
	}
}
