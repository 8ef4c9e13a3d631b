/*
 * When the player enters the trigger, stops the player, hides the handle panel, frees the object
 * pool and UI manager, rebinds the main panel and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterMap : MonoBehaviour {
    private AsyncOperation async;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) {
            // Zeroing the velocity stops the player from sliding while the scene changes.
            GameManager.LocalPlayerTransform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            UIHandlePanel  ui_handle = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIHandlePanel>();
            ui_handle.DisAppear();

            ObjectPool.GetInstance().Free();
            X.Tools.XSingleton<X.UI.XUIManager>.Instance.Free();
            // The lookup path ends in "(Clone)", so it finds only an instantiated main panel, not
            // one placed in the scene.
            GameObject.Find("UICanvas/UIMainPanel(Clone)").GetComponent<UIMainPanel>().ReBinding();
            SceneManager.LoadScene("Loading");

        }
    }

    void init() {
        GameObject.Find("map1-1").gameObject.SetActive(true);
        GameManager.LocalPlayerTransform.position = new Vector3(10,10);
    }
}
