/*
 * Spawns pooled Coin, Enegy and Source pickups at this object's position and scatters each one
 * with a short tween. Reward drives it with the inspector counts. The items list holds only one
 * call's spawns and is cleared after the tweens start. Pressing Space sets the Animator's isOpen
 * flag.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class CoinTest : MonoBehaviour,IDeadAction
{
    public int coin;
    public int enegy;
    public int source;
    Animator ani;
    private List<GameObject> items = new List<GameObject>();

    System.Random random = new System.Random(1000);

    void Start()
    {
        ani = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// A count of zero skips its loop; for example Dead(3, 0, 2) takes three Coin and two Source
    /// objects from the pool.
    /// </summary>
    public void Dead(int coinNum, int enegyNum, int sourceNum)
    {
        Debug.Log("111");
        for (int i = 0; i < coinNum; i++)
        {
            GameObject item = ObjectPool.GetInstance().GetObj("Coin");
            item.transform.position = this.transform.position;
            items.Add(item);
        }
        for (int i = 0; i < enegyNum; i++)
        {
            GameObject item = ObjectPool.GetInstance().GetObj("Enegy");
            item.transform.position = this.transform.position;
            items.Add(item);
        }
        for (int i = 0; i < sourceNum; i++)
        {
            GameObject item = ObjectPool.GetInstance().GetObj("Source");
            item.transform.position = this.transform.position;
            items.Add(item);
        }
        try
        {
            foreach (GameObject obj in items)
            {
                // Each axis takes its own insideUnitCircle sample in -1..1, so the 0.1 s hop ends
                // at most about 0.42 units from the centre.
                obj.transform.DOMove(transform.position + new Vector3(UnityEngine.Random.insideUnitCircle.x, UnityEngine.Random.insideUnitCircle.y) * 0.3f, 0.1f);
            }
            items.Clear();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Data);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ani.SetBool("isOpen", true);
        }
    }

    /// <summary>
    /// msg is ignored.
    /// </summary>
    public void Reward(string msg)
    {
        Dead(coin, enegy, source);
    }
}
