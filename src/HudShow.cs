/*
 * When this object is clicked and flagged as player, it shows a random floating number through
 * HUDRoot: a red minus or a green plus, chosen with even odds.
 */
using UnityEngine;

public class HudShow : MonoBehaviour
{
    public bl_HUDText HUDRoot;

    public bool player;
    public bool Enemy;
    private void OnMouseDown()
    {

        if(player)
        {
            // Integer Range excludes its upper bound, so ran is 0 or 1.
            int ran = Random.Range(0, 2);
            if(ran==1)
            {
                HUDRoot.NewText("-" + Random.Range(1, 20), this.transform, new Color32(227, 79, 54, 255), 35, 1f, 1f, 1, bl_Guidance.RightDown);
            }
            else
            {
                HUDRoot.NewText("+" + Random.Range(1, 20), this.transform, Color.green, 35, 1, 1, 1, bl_Guidance.Up);
            }
        }
    }
}
