/*
 * Shows a role-specific image on a pass panel with a fade-in. setHeroAni picks a Resources path
 * from the hero name's prefix. OnPassPanelAniEvent loads that sprite into the first child,
 * activates the child and fades its alpha to 1 over 0.5 s with DOTween. On disable the child is
 * made transparent and hidden, so the next show starts from alpha 0. heroImgPath is static, so
 * setHeroAni must run before the event, and its choice is shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PassPanelAnimation : MonoBehaviour {


    private static string heroImgPath;

    // Use this for initialization
    void Start()
    {

    }

    private void OnDisable()
    {
        initHeroAni();

    }
    public static void setHeroAni(string heroName)
    {
        // Prefix checks are ordinal and case-sensitive. Any name that matches none of them, such
        // as "Shazi", gets the last path.
        if (heroName.StartsWith("shazi", System.StringComparison.Ordinal))
        {
            heroImgPath = "res/passImg/idiot";
        }
        else if (heroName.StartsWith("tuzi", System.StringComparison.Ordinal))
        {
            heroImgPath = "res/passImg/rabbit";
        }
        else if (heroName.StartsWith("dabing", System.StringComparison.Ordinal))
        {
            heroImgPath = "res/passImg/solider";
        }
        else
        {
            heroImgPath = "res/passImg/loli";
        }
    }

    private void initHeroAni()
    {
        // Alpha 0 makes the DOFade in DoAlphaAni start from fully transparent.
        getHeroImg().GetComponent<Image>().color = new Color(255f,255f,255f,0f);
        getHeroImg().gameObject.SetActive(false);

    }
    public Transform getHeroImg()
    {
        return this.transform.GetChild(0);
    }
    public void DoAlphaAni(Transform ts)
    {
        ts.GetComponent<Image>().DOFade(1f, 0.5f);
    }
    public void OnPassPanelAniEvent()
    {
        getHeroImg().GetComponent<Image>().sprite = Resources.Load<Sprite>(heroImgPath);
        getHeroImg().gameObject.SetActive(true);
        DoAlphaAni(getHeroImg());
    }
}
