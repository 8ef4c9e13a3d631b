/*
 * Gathers public actions that an effect object runs on itself: returning to the pool, destroying
 * itself or its parent, toggling its first child, and area bursts. Each burst queries every
 * collider in a circle with no layer mask and lets the tag choose the response. Bomb hits NPCs and
 * Boxes for 5 within 5 units, and RocketBoom hits NPCs for 16 and Boxes for 10 within 2 units.
 * BossTrap hits Players for 3 within 5 units, and Ghost1104 hits Players and Boxes for 2 within
 * 1.5 units.
 */
using UnityEngine;

public class EffectClose : MonoBehaviour
{
    
    private Collider2D[] enemys;
    public void Close()
    {
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    public void EffectCloseOnce()
    {
        Destroy(transform.parent.gameObject);
    }

    public void DesTroyObj()
    {
        Destroy(gameObject);
    }

    public void ShowCircle()
    {
        
        // Sets the local player's Skill flag before showing the circle; CloseCircle hides the
        // circle but leaves the flag set.
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Skill = true;
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void CloseCircle()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void Bomb()
    {
        
        enemys = Physics2D.OverlapCircleAll(transform.position, 5);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("NPC"))
            {
                enemys[i].GetComponent<NPCBase>().RecvDamage(5);
                if (enemys[i].GetComponent<Rigidbody2D>() != null)
                {
                    // The push is the unit vector away from the blast centre times 50000, applied
                    // only to NPCs that have a Rigidbody2D.
                    enemys[i].GetComponent<Rigidbody2D>().AddForce((enemys[i].transform.position - transform.position).normalized * 50000);
                }
            }

            if (enemys[i].CompareTag("Box"))
            {
                enemys[i].GetComponent<Box>().RecvDam(5);
            }

        }
    }

    public void RocketBoom()
    {
        
        enemys = Physics2D.OverlapCircleAll(transform.position, 2);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("NPC"))
            {
                enemys[i].GetComponent<NPCBase>().RecvDamage(16);
                if (enemys[i].GetComponent<Rigidbody2D>() != null)
                {
                    enemys[i].GetComponent<Rigidbody2D>().AddForce((enemys[i].transform.position - transform.position).normalized * 50000);
                }
            }

            if (enemys[i].CompareTag("Box"))
            {
                enemys[i].GetComponent<Box>().RecvDam(10);
            }

        }
    }

    public void PlayerBornEffect()
    {
        // Starts the player's born animation, then hands this effect back to the pool.
        GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PlayBornAni();
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    public void BossTrap()
    {
        Collider2D[] enemys = Physics2D.OverlapCircleAll(transform.position, 5);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                // Vector2.zero means the trap deals damage with no knockback.
                enemys[i].GetComponent<PlayerBase>().RecvDamage(3, Vector2.zero);
            }
        }
    }

    public void Ghost1104()
    {
        Collider2D[] enemys = Physics2D.OverlapCircleAll(transform.position, 1.5f);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                // Knockback is 200 along the direction away from the effect.
                enemys[i].GetComponent<PlayerBase>().RecvDamage(2, (enemys[i].transform.position - transform.position).normalized * 200);
            }


            if (enemys[i].CompareTag("Box"))
            {
                enemys[i].GetComponent<Box>().RecvDam(2);
            }


        }
    }
}
