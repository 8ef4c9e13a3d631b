/*
 * Each physics step, while alive, casts four rays up to 30 units against the layer mask from a
 * child transform, along its right, left, down and up directions. For each ray, a pooled end
 * marker moves to the first layer-9 hit, and a pooled laser parented to that child is stretched to
 * reach the marker. Player- and Box-tagged objects met before that hit take damage. The child then
 * turns 0.5° clockwise, so the four beams sweep around together. Dead clears IsAlive to halt the
 * loop and destroys the lasers and markers.
 */
using UnityEngine;

/// <summary>
/// 机械蜜蜂
/// 逻辑：生成时激活冲锋动画，由动画播放结束激活伤害，其后激活待机动画 但经常出现不是从冲锋动画开始 所以移除冲锋动画的影响
/// </summary>
public class AI_Mechanism : NPCBase {
    /// <summary>
    /// Child 1; all four rays start here and follow its axes, so rotating it turns every beam.
    /// </summary>
    Transform point; //射线起点
    /// <summary>
    /// Child 0, shown by ShowAni and hidden again in Dead.
    /// </summary>
    Transform power_ball; //能量球
    float timer; //计时器


    Transform target; //射线终点
    RaycastHit2D[] hit_01; //射线碰撞返回
    RaycastHit2D[] hit_02;
    RaycastHit2D[] hit_03;
    RaycastHit2D[] hit_04;
    GameObject end_01; //射线终点
    GameObject end_02;
    GameObject end_03;
    GameObject end_04;
    GameObject laser_01; //射线生成的激光
    GameObject laser_02;
    GameObject laser_03;
    GameObject laser_04;
    public LayerMask layer; //射线碰撞层

    // Use this for initialization
    void Start () {

        point = transform.GetChild(1);
        power_ball = transform.GetChild(0);
        target = GameManager.LocalPlayerTransform;

        ani = this.gameObject.GetComponent<Animator>();
        ani.enabled = true;
    }

    private void ShowAni()
    {
        power_ball.gameObject.SetActive(true);
    }

    void FixedUpdate () {

        if (IsAlive == false) return;

        //射线设置
        hit_01 = Physics2D.RaycastAll(point.position, point.right, 30f, layer); //射线右边
        // Only the first layer-9 entry in the returned array places the end marker; if this step's
        // ray meets no layer-9 object, the marker keeps its previous position.
        for (int i = 0; i < hit_01.Length; i++)
        {
            //显示激光终点
            if (hit_01[i].transform.gameObject.layer == 9)
            {
                if (!end_01)
                {
                    // Fetched from the pool once and reused on later steps.
                    end_01 = ObjectPool.GetInstance().GetObj("end");
                    end_01.name = "end_01";
                }
                end_01.transform.position = hit_01[i].point;
                break;
            }
        }

        //显示激光
        if (!laser_01)
        {
            // Created on the first step and parented to point, so afterwards it turns with point
            // instead of being re-aimed each step.
            laser_01 = ObjectPool.GetInstance().GetObj("Laser");
            laser_01.transform.rotation = Quaternion.identity;
            laser_01.transform.SetParent(point); //保持旋转
            laser_01.transform.localPosition = Vector3.zero; 
        }
        // Length scale is distance divided by 4, with 0.25 on the other axes; a marker 12 units
        // away gives an x scale of 3. Until a first layer-9 hit exists, the laser keeps its pooled
        // scale.
        if (laser_01 && end_01) laser_01.transform.localScale = new Vector3(Vector2.Distance(point.position, end_01.transform.position) / 4, 0.25f, 0.25f); //改变激光长度

        // Every player or box along the ray up to the first wall is hit, for 2 damage each physics
        // step.
        for (int i = 0; i < hit_01.Length; i++) //对射线碰撞物体造成结算
        {
            if (hit_01[i].transform.gameObject.layer == 9) break;
            if (hit_01[i].transform.CompareTag("Player"))
            {
                hit_01[i].transform.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
            }
            else if (hit_01[i].transform.CompareTag("Box"))
            {
                hit_01[i].transform.GetComponent<Box>().RecvDam(2);
            }
        }

        //射线设置
        hit_02 = Physics2D.RaycastAll(point.position,point.right * -1, 30f, layer); //射线左边
        for (int i = 0; i < hit_02.Length; i++)
        {
            if (hit_02[i].transform.gameObject.layer == 9)
            {
                if (!end_02)
                {
                    end_02 = ObjectPool.GetInstance().GetObj("end");
                    end_02.name = "end_02";
                }
                end_02.transform.position = hit_02[i].point;
                break;
            }
        }
        
        if (!laser_02)
        {
            laser_02 = ObjectPool.GetInstance().GetObj("Laser");
            // Rotations 180, −90 and 90 for the other three lasers match the left, down and up
            // rays.
            laser_02.transform.rotation = Quaternion.Euler(0, 0, 180);
            laser_02.transform.SetParent(point);
            laser_02.transform.localPosition = Vector3.zero; 
        }
        if (laser_02 && end_02) laser_02.transform.localScale = new Vector3(Vector2.Distance(point.position, end_02.transform.position) / 4, 0.25f, 0.25f);

        // Damage repeats every physics step an object stays in the beam; at a 0.02 s fixed step
        // that is 50 hits, or 100 damage, per second.
        for (int i = 0; i < hit_02.Length; i++)
        {
            if (hit_02[i].transform.gameObject.layer == 9) break;
            if (hit_02[i].transform.CompareTag("Player"))
            {
                hit_02[i].transform.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
            }
            else if (hit_02[i].transform.CompareTag("Box"))
            {
                hit_02[i].transform.GetComponent<Box>().RecvDam(2);
            }
        }

        //射线设置
        hit_03 = Physics2D.RaycastAll(point.position, point.up * -1, 30f, layer); //射线下面
        for (int i = 0; i < hit_03.Length; i++)
        {
            if (hit_03[i].transform.gameObject.layer == 9)
            {
                if (!end_03)
                {
                    end_03 = ObjectPool.GetInstance().GetObj("end");
                    end_03.name = "end_03";
                }
                end_03.transform.position = hit_03[i].point;
                break;
            }
        }
        
        if (!laser_03)
        {
            laser_03 = ObjectPool.GetInstance().GetObj("Laser");
            laser_03.transform.rotation = Quaternion.Euler(0, 0, -90);
            laser_03.transform.SetParent(point); 
            laser_03.transform.localPosition = Vector3.zero; 
        }
        if (laser_03 && end_03) laser_03.transform.localScale = new Vector3(Vector2.Distance(point.position, end_03.transform.position) / 4, 0.25f, 0.25f);

        for (int i = 0; i < hit_03.Length; i++)
        {
            if (hit_03[i].transform.gameObject.layer == 9) break;
            if (hit_03[i].transform.CompareTag("Player"))
            {
                hit_03[i].transform.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
            }
            else if (hit_03[i].transform.CompareTag("Box"))
            {
                hit_03[i].transform.GetComponent<Box>().RecvDam(2);
            }
        }

        //射线设置
        hit_04 = Physics2D.RaycastAll(point.position, point.up, 30f, layer); //射线上面
        for (int i = 0; i < hit_04.Length; i++)
        {
            //显示激光终点
            if (hit_04[i].transform.gameObject.layer == 9)
            {
                if (!end_04)
                {
                    end_04 = ObjectPool.GetInstance().GetObj("end");
                    end_04.name = "end_04";
                }
                end_04.transform.position = hit_04[i].point;
                break;
            }
        }

        if (!laser_04)
        {
            laser_04 = ObjectPool.GetInstance().GetObj("Laser");
            laser_04.transform.rotation = Quaternion.Euler(0, 0, 90);
            laser_04.transform.SetParent(point);
            laser_04.transform.localPosition = Vector3.zero;
        }
        if (laser_04 && end_04) laser_04.transform.localScale = new Vector3(Vector2.Distance(point.position, end_04.transform.position) / 4, 0.25f, 0.25f);

        for (int i = 0; i < hit_04.Length; i++)
        {
            if (hit_04[i].transform.gameObject.layer == 9) break;
            if (hit_04[i].transform.CompareTag("Player"))
            {
                hit_04[i].transform.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
            }
            else if (hit_04[i].transform.CompareTag("Box"))
            {
                hit_04[i].transform.GetComponent<Box>().RecvDam(2);
            }
        }

        // At −0.5° per physics step a full turn takes 720 steps, which is 14.4 s at a 0.02 s fixed
        // step.
        point.Rotate(0, 0, -0.5f); //旋转起点
    }

    public override void Dead()
    {
        // Clearing IsAlive first makes FixedUpdate return at once, so no ray or damage runs after
        // death.
        IsAlive = false;
        //死亡清空
        Destroy(gameObject.GetComponent<BoxCollider2D>());
        ani.SetBool("isAlive", false);
        // Lasers and markers are destroyed, not returned to the pool; Destroy(this) then removes
        // only this component and leaves the GameObject.
        Destroy(laser_01);
        Destroy(laser_02);
        Destroy(laser_03);
        Destroy(laser_04);
        Destroy(end_01);
        Destroy(end_02);
        Destroy(end_03);
        Destroy(end_04);
        power_ball.gameObject.SetActive(false);
        Destroy(this);
    }

}
