/*
 * Runs a four-page intro slideshow before the login panel. Appear starts on page 1, and the arrow
 * buttons change nowPage and slide the shared "page" container one step. showPage then hides every
 * navigation button and calls the matching PageN. The first visit to a page looks up its
 * transform, builds a DOTween sequence that moves its children into place, and schedules that
 * page's buttons after the animation. Later visits only re-show the buttons after btnshowTime.
 * Skipping hides this panel, then initialises and shows UILoginPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using X.UI;

public class UIFirstLoadMoviePanel : UIBase{
    /// <summary>
    /// This is the 1-based index of the visible page. It is not clamped, so showPage sends
    /// out-of-range values to Page1.
    /// </summary>
    int nowPage = 1;
    /// <summary>
    /// This is the length in seconds of the container slide. It is also the delay before an
    /// already-visited page re-shows its buttons, so they return when the slide ends.
    /// </summary>
    float btnshowTime=0.5f;
    Sequence sequence;

    /// <summary>
    /// Each stays null until its page is first shown. A non-null value means that page's entrance
    /// animation has already played.
    /// </summary>
    Transform page1,page2,page3,page4;

    public override void Init(object[] parameters)
    {

        base.Init(parameters);
    }
    public override void Appear()
    {
        base.Appear();
        Page1();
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

    //pass button
    public void onClickPass()
    {
        // Stopping this component's coroutines first keeps a pending coroutine from calling
        // loadLoginPanel a second time.
        StopAllCoroutines();
        loadLoginPanel();
    }

    IEnumerator showFirstLoadMovie()
    {
        yield return new WaitForSeconds(52.0f);
        loadLoginPanel();

    }
    void loadLoginPanel(){
        DisAppear();
        UILoginPanel ui=X.Tools.XSingleton<XUIManager>.Instance.GetUI<UILoginPanel>();
        ui.Init(null);
        ui.Appear();
    }
    void Page1()
    {
        if(page1==null){
            page1=transform.Find("page/page1");
            // The sequence field is overwritten by each new page's sequence. Appends run back to
            // back, so the first slide starts after the 0.2 s fade. Insert times count from the
            // sequence start, so the last tween runs from 0.8 s to 1.3 s.
            sequence=DOTween.Sequence();
            sequence.Append(transform.Find("bg").GetComponent<Image>().DOFade(1f,0.2f));
            sequence.Append(page1.GetChild(0).DOLocalMoveX(-364f,0.5f));
            sequence.Insert(0.3f,page1.GetChild(1).DOLocalMoveX(401f,0.5f));
            sequence.Insert(0.5f,page1.GetChild(2).DOLocalMoveX(-429f,0.5f));
            sequence.Insert(0.7f,page1.GetChild(3).DOLocalMoveX(408f,0.5f));
            sequence.Insert(0.8f,page1.GetChild(4).DOLocalMoveY(-460f,0.5f));
            // Page 1 has no previous page, so only the right button is scheduled.
            Invoke("showBtnRight",1.2f);
        }else{
            Invoke("showBtnRight",btnshowTime);  
        }
    }
    void Page2() 
    {
        if(page2==null){
            page2=transform.Find("page/page2");
            sequence=DOTween.Sequence();
            sequence.Append(page2.GetChild(0).DOLocalMoveX(-527f,0.5f).SetEase(Ease.InFlash));
            sequence.Insert(0.3f,page2.GetChild(1).DOLocalMoveX(0f,0.5f).SetEase(Ease.InFlash));
            sequence.Insert(0.6f,page2.GetChild(2).DOLocalMoveX(30f,0.5f).SetEase(Ease.InFlash));
            sequence.Insert(0.7f,page2.GetChild(3).DOLocalMoveY(-466f,0.5f));
            Invoke("showBtnRight", 1.1f);
            Invoke("showBtnLeft", 1.1f);
        }else{
            Invoke("showBtnRight",btnshowTime);  
            Invoke("showBtnLeft",btnshowTime);  
        }
    }

    void Page3()
    {
        if(page3==null){
            page3 = transform.Find("page/page3");
            sequence = DOTween.Sequence();
            sequence.Append(page3.GetChild(0).DOLocalMoveX(0f, 0.5f).SetEase(Ease.InFlash));
            sequence.Insert(0.3f, page3.GetChild(1).DOLocalMoveY(0f, 0.5f).SetEase(Ease.InFlash));
            sequence.Insert(0.5f, page3.GetChild(2).DOLocalMoveY(-500, 0.5f));
            Invoke("showBtnRight", 1.1f);
            Invoke("showBtnLeft", 1.1f);
        }else{
            Invoke("showBtnRight",btnshowTime);  
            Invoke("showBtnLeft",btnshowTime);  
        }
    }

    void Page4()
    {
        if(page4==null){
             page4 = transform.Find("page/page4");
            sequence = DOTween.Sequence();
            sequence.Insert(0.4f, page4.GetChild(0).GetComponent<Image>().DOFade(1f,1f));
            sequence.Insert(0.5f, page4.GetChild(1).GetComponent<Image>().DOFade(1f, 0.5f));
            Invoke("showBtnLeft", 1.1f);
            // The last page shows the go button in place of the right arrow.
            Invoke("showGoBtn", 1.1f);
        }else{
            Invoke("showBtnLeft",btnshowTime);  
            Invoke("showGoBtn",btnshowTime);  
        }
    }

    void showGoBtn()
    {
        // The children of btn are used by index: 0 is the right arrow, 1 the left arrow and 2 the
        // go button. Reordering them in the hierarchy changes which button each of these methods
        // toggles.
        transform.Find ("btn").GetChild (2).gameObject.SetActive (true);
    }
    void closeGoBtn()
    {
        transform.Find ("btn").GetChild (2).gameObject.SetActive (false);
    }

    void showBtnRight()
    {
        transform.Find ("btn").GetChild (0).gameObject.SetActive (true);
    }
    void closeBtnRight()
    {
       transform.Find("btn").GetChild(0).gameObject.SetActive (false);
    }

    void showBtnLeft()
    {
        transform.Find ("btn").GetChild (1).gameObject.SetActive (true);
    }
    void closeBtnLeft()
    {
        transform.Find ("btn").GetChild (1).gameObject.SetActive (false);
    }

    public void onclickRight()
    {
        nowPage++;
        // This move is relative: the container shifts left by twice the screen height from
        // wherever it is, taking btnshowTime.
        transform.Find("page").DOBlendableMoveBy(new Vector3(-Screen.height* 2, 0, 0), btnshowTime);  
        showPage();
    }

    public void onClickLeft()
    {
        nowPage--;
        transform.Find("page").DOBlendableMoveBy(new Vector3(Screen.height * 2, 0, 0), btnshowTime);
        showPage();
    }

    void showPage()
    {
        // Every button is hidden first so none can be pressed during the slide. The PageN call
        // turns the right ones back on later through Invoke.
        closeBtnLeft();
        closeBtnRight();
        closeGoBtn();
        switch (nowPage)
        {
            case 1:
                Page1();break;
            case 2:
                Page2();break;
            case 3:
                Page3();break;
            case 4:
                Page4();break;
            // Any other value, such as 0 or 5, shows page 1's buttons while nowPage keeps that
            // value.
            default:
                Page1();break;
        }
    }

}
