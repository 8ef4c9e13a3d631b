/*
 * Player bullet that, on trigger or collision, spawns a pooled impact effect and damages boxes and
 * NPCs of the current subroom, with a chance of 1.5x critical damage. A trigger contact also
 * pushes the NPC and recycles the bullet at once, while physical collisions are counted and the
 * third one recycles it. RecyBul resets that count, so a reused bullet starts again from zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBulletBase : BulletBase
{
    /// <summary>
    /// Scales the knockback force of 10000 applied in OnTriggerEnter2D.
    /// </summary>
    public float strength = 1;
    private GameObject objFromPool;
    /// <summary>
    /// Percent chance of a critical hit, checked in isCrit.
    /// </summary>
    public float CritRate;
    private int colnum = 0;
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (Effect == string.Empty || Effect == null)
        {
            Effect = "par";
        }
        objFromPool = ObjectPool.GetInstance().GetObj(Effect);
        objFromPool.transform.position = this.transform.position;
        // In the main scene the effect and its first child are drawn at double scale.
        if (SceneManager.GetActiveScene().name == GlobalControll.Instance.mainScene)
        {
            objFromPool.transform.localScale = Vector3.one * 2;
            if (objFromPool.transform.childCount != 0)
            {
                objFromPool.transform.GetChild(0).localScale = Vector3.one * 2;
            }
        }

        // NPCs from another subroom take no damage or push, though the bullet is still recycled.
        if (c.CompareTag("NPC") && c.GetComponent<NPCBase>().SubRoom_ID == GameManager.current_room.subroomID)
        {
            CritDamage(c.gameObject);


            if (c.GetComponent<Rigidbody2D>())
            {
                c.GetComponent<Rigidbody2D>().AddForce((Vector2)((c.transform.position - this.transform.position).normalized * 10000 * strength));
            }
        }

        if (c.CompareTag("Box"))
        {
            CritDamage(c.gameObject);
        }

        RecyBul(this.gameObject);
    }

    private void OnCollisionEnter2D(Collision2D c)
    {
        if (Effect == string.Empty || Effect == null)
        {
            Effect = "par";
        }
        objFromPool = ObjectPool.GetInstance().GetObj(Effect);
        objFromPool.transform.position = this.transform.position;
        if (SceneManager.GetActiveScene().name == GlobalControll.Instance.mainScene)
        {
            objFromPool.transform.localScale = Vector3.one * 2;
            if (objFromPool.transform.childCount != 0)
            {
                objFromPool.transform.GetChild(0).localScale = Vector3.one * 2;
            }
        }

        if (c.gameObject.CompareTag("NPC"))//npc
        {
            if (c.gameObject.GetComponent<NPCBase>().SubRoom_ID == GameManager.current_room.subroomID)
            {
                CritDamage(c.gameObject);
            }

        }
        else if (c.gameObject.CompareTag("Box")) //宝箱
        {
            CritDamage(c.gameObject);
        }

        // Every collision counts, whatever was hit, and the third contact recycles the bullet.
        colnum++;
        if (colnum >= 3)
        {
            RecyBul(this.gameObject);
        }
    }


    private void RecyBul(GameObject c)
    {
        // If the pool throws, the bullet is destroyed instead.
        try
        {
            ObjectPool.GetInstance().RecycleObj(c);
        }
        catch (System.Exception)
        {
            Destroy(c);
        }
        colnum = 0;
    }

    /// <summary>
    /// 判断是否需要爆击
    /// </summary>
    protected bool isCrit()
    {
        // Random.Range(0, 100) returns 0 to 99, so a CritRate of 30 succeeds for 30 of the 100
        // values.
        if (Random.Range(0, 100) < CritRate)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 暴击伤害处理
    /// </summary>
    /// <param name="c"></param>
    protected void CritDamage(GameObject c)
    {
        // A critical hit uses Mathf.RoundToInt(Damage * 1.5), which rounds halves to even: Damage
        // 5 gives 8, and Damage 3 gives 4.
        if (isCrit())
        {
            //强壮爆击伤害
            if (c.CompareTag("Box"))
            {
                c.GetComponent<Box>().RecvDam(Mathf.RoundToInt(Damage * 1.5f));
            }
            else
            {
                c.GetComponent<NPCBase>().RecvDamage(Mathf.RoundToInt(Damage * 1.5f));
            }

        }
        else
        {
            if (c.CompareTag("Box"))
            {
                c.GetComponent<Box>().RecvDam(Damage);
            }
            else
            {
                c.GetComponent<NPCBase>().RecvDamage(Damage);
            }

        }
    }
}
