/*
 * Three seconds after Start, spawns BoomEffect at this position. Every collider tagged NPC or Box
 * within radius 0.35 then gets onShowHud with 2 and a 40000 force away from the charge. The object
 * then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using X.UI;

/// <summary>
/// 爆爆花引爆
/// </summary>
public class SatchelChargeTest : MonoBehaviour
{
    private Collider2D[] enemys;
    void Start()
    {
        StartCoroutine(Boom());
    }

    private IEnumerator Boom()
    {
        yield return new WaitForSeconds(3f);
        LoadTool.GetInstance().LoadGameObj("BoomEffect").transform.position = transform.position;
        enemys = Physics2D.OverlapCircleAll(transform.position, 0.35f);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("NPC") || enemys[i].CompareTag("Box"))
            {
                UIManager.instance.onShowHud(enemys[i].gameObject, 2);
                // Each tagged collider hit must carry a Rigidbody2D for this push.
                enemys[i].GetComponent<Rigidbody2D>().AddForce((enemys[i].transform.position - transform.position).normalized * 40000f);
            }
        }
        Destroy(gameObject);
    }
}
