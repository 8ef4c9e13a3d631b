/*
 * Plays a boss intro banner. It picks the boss's child from the map index, runs a DOTween
 * sequence, waits two seconds, then fades the CanvasGroup out step by step. At the end it
 * re-enables the room's fighters and the handle panel it hid on Appear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIBossMessagePanel : X.UI.UIBase {

    int BossId;
    Sequence se;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        // Integer division maps map indices to a child slot: mapIndex 9 gives 10 / 5 = 2, and
        // indices 0 to 3 give 0.
        BossId = (GameManager.GetInstance().mapIndex+1) / 5;

      
    }

    public override void Appear()
    {
        base.Appear();
        setHandleActive(false);
        playTweener();
    }

    public override void DisAppear()
    {
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }
    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void playTweener() {

        se = DOTween.Sequence();


        var tf = transform.GetChild(BossId);

        tf.gameObject.SetActive(true);

        // Child 0 fades and scales in over the first second. The boss image fades in from 0.75 s,
        // its second child swells to 1.2 from 0.525 s and settles back by 1.125 s, and its third
        // child slides to local x 0 between 0.9 s and 1.1 s.
        se.Append(transform.GetChild(0).GetComponent<Image>().DOFade(1,1));

        se.Insert(0, transform.GetChild(0).DOScale(Vector3.one, 1));
        
        se.Insert(0.75f, tf.GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
        se.Insert(0.525f, tf.GetChild(1).DOScale(new Vector3(1.2f,1.2f,1.2f),0.5f));
        se.Insert(1.025f, tf.GetChild(1).DOScale(Vector3.one, 0.1f));
        se.Insert(0.9f, tf.GetChild(2).DOLocalMoveX(0, 0.2f).SetEase(Ease.InCubic));

        se.OnComplete(() =>
        { 
            StartCoroutine(closeTweener());
        });
    }

    IEnumerator closeTweener() {
        yield return new WaitForSeconds(2);
        fade();
        yield break;
    }

    public void fade() {
        // Each call removes 0.1 alpha and reschedules itself 0.04 s later, so from full opacity
        // the fade takes about ten steps, roughly 0.4 s.
        if (transform.GetComponent<CanvasGroup>().alpha > 0)
        {
            transform.GetComponent<CanvasGroup>().alpha -= 0.1f;
            Invoke("fade", 0.04f);
        }
        else {
            // Once the panel is transparent, every NPCBase in the current room's fight list is
            // enabled and the handle panel reappears.
            foreach (var item in GameManager.current_room.fightDic)
            {
                item.GetComponent<NPCBase>().enabled = true;
            }
            DisAppear();
            setHandleActive(true);
        }
    }

    public void setHandleActive(bool isTrue) {
        // The panel is found by name under UICanvas; it is hidden for the intro and restored by
        // fade.
        GameObject.Find("UICanvas").transform.Find("UIHandlePanel").gameObject.SetActive(isTrue);
    }


}
