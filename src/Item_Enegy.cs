/*
 * A pickup that waits half a second after being enabled, then flies toward the local player. On
 * contact it plays a sound and adds coins, energy or sources, chosen by its name. Afterwards it
 * destroys itself or goes back to the pool.
 */
using UnityEngine;

public class Item_Enegy : MonoBehaviour {

    public const int enegy_increase=5;

    public const int coin_increase=1;

    public const int source_increase=1;

    Transform target;
    public float timer;

    bool isFirstMove=true;
    
    // Use this for initialization, each time the pool hands the item out
    void OnEnable () {
        target = GameManager.LocalPlayerTransform;

        // timer records the enable time, so every reuse from the pool waits another 0.5 s before
        // Update starts the flight.
        timer = Time.time;
    }
	
	// Update is called once per frame
	void Update () {

        //道具动画及食用
        if (Time.time - timer > 0.5) 
            MoveAnimation();
        
    }

    /// <summary>
    /// 实现物品到主角的动画效果
    /// </summary>
    void MoveAnimation() {



        if (isFirstMove)
            isFirstMove = false;
        

        //防止主角死后报错
        if (target != null)
        {
            // Each frame the item steps 10 units per second along the normalized direction to the
            // player.
            transform.Translate((target.position - transform.position).normalized * Time.deltaTime * 10);

            // Pickup fires within 0.5 units; at 60 fps one step is about 0.17, well inside that
            // range.
            if (Vector3.Distance(target.transform.position, transform.position) < 0.5)
            {
                // The name picks the reward: Coin adds 1 coin, Enegy adds 5 energy, and any other
                // name adds 1 source.
                if (name == "Coin") {
                    AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.pick_coin,true,1f);
                    GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Coins += coin_increase;
                } else
                {
                    AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.pick_item, true, 1f);
                    if(name=="Enegy")
                        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Enegy += enegy_increase;
                    else
                        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Sources += source_increase;
                }
                    

                // Only Enegy is destroyed; Coin and every other item returns to ObjectPool for
                // reuse.
                if (name == "Enegy")
                    Destroy(gameObject);
                else
                    ObjectPool.GetInstance().RecycleObj(gameObject);
               


            }
        }
        else {

            // While there is no target, the player reference is looked up again on each frame
            // until one exists.
            target = GameManager.LocalPlayerTransform;
        }



    }


    

}
