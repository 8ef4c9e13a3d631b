/*
 * Prepares the desert level around the local player carried over from earlier scenes. Awake runs
 * first: it copies the current weapon's sprite to the handle-control button, hides the player,
 * scales it up five times, sets its virtual camera's field of view to 70, places a born effect at
 * the origin and calls MapNext. Start then plays the desert music, binds the main panel, loads the
 * map under MapPos, calls First and shows the UI.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DesertManager : MonoBehaviour {

    private UIMainPanel ui;
    void Awake()
    {
      
        UIManager.instance.setHandleControlGunPic(GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.gameObject.GetComponent<SpriteRenderer>().sprite);
        GameManager.LocalPlayerTransform.gameObject.SetActive(false);
        GameManager.LocalPlayerTransform.localScale = 5*Vector3.one;
        // The camera is looked up by child name, so the player prefab must have a child called "CM
        // vcam1".
        GameManager.LocalPlayerTransform.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().m_Lens.FieldOfView=70;
        ObjectPool.GetInstance().GetObj("player_born_effect").transform.position = Vector3.zero;
        GameManager.GetInstance().MapNext();
    }


    void Start()
    {
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.map_desert,false);
        GlobalControll.Instance.setFirstMusic();

        ui = GameObject.Find("UICanvas/UIMainPanel").GetComponent<UIMainPanel>();
        ui.HPPanelShow();
        ui.Binding();
        // Because Awake has already run, MapNext has been called by the time LoadMap runs.
        GameObject player = GameManager.GetInstance().LoadMap();
        player.transform.SetParent(GameObject.Find("MapPos").transform);
        GameManager.GetInstance().First();
        ui.UIShow(0);

        //open video
        admobdemo.Instance.RequestRewardBasedVideo();


        X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<MiniMapManager>();
    }



    // Update is called once per frame
    void Update()
    {
    }
}
