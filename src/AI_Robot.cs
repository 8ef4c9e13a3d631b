/*
 * Drives a short-lived helper turret. Each physics step it searches a 15-unit circle for
 * NPC-tagged colliders and picks the nearest one with a clear ray. It then aims the gun child at
 * that target and fires pooled bullets on a 0.2 s cooldown. FindTarget and CanAttack also turn the
 * gun as a side effect. The object destroys itself 5 seconds after Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Robot : MonoBehaviour        //人工智能机器人-主角死亡后补充攻击
{
    public LayerMask monsterLayer;           //怪物的layer
    private Transform gun;                   //枪
    private Transform point;                 //枪的发射点
    private RaycastHit2D hit;                //射线检测返回值
    private Quaternion target;               //枪旋转角度
    private Collider2D[] enemys;             //搜索到的敌人数组
    private Transform findedTarget;          //锁定的目标
    private float timer_attack;
    public LayerMask layer;

    private List<Transform> targetEnemy = new List<Transform>();
    // Start is called before the first frame update
    void Start()
    {
        // Hierarchy precondition: child 0 must be the gun and its child 0 the muzzle, because
        // every shot and every ray starts from these positions.
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
        Destroy(this.gameObject, 5);
        // Starting above the 0.2 s cooldown lets the first shot go out on the first step that has
        // a target.
        timer_attack = 0.5f;
    }

    /// <summary>
    ///发射子弹
    /// </summary>
    public void Fire()
    {
        GameObject bullet_fire = ObjectPool.GetInstance().GetObj("bullet_fire_player");
        //子弹的位置在枪的位置
        bullet_fire.transform.position = point.position;
        bullet_fire.transform.rotation = gun.rotation;
        // Damage is copied from the local player at the moment of firing, so
        // GameManager.LocalPlayerTransform must carry a PlayerBase.
        bullet_fire.GetComponent<PlayerBulletBase>().Damage = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Attack;
        bullet_fire.GetComponent<Rigidbody2D>().velocity = point.right * 10;

    }
    private void FixedUpdate()
    {
        // The timer keeps growing while there is no target, so a newly found target is shot at
        // once.
        timer_attack += Time.fixedDeltaTime;
        findedTarget = FindTarget();
        //如果找到目标
        if (findedTarget != null)
        {
            ChangeGunRotation(findedTarget.position - gun.position);
            //如果攻击时间冷却完毕
            if (timer_attack > 0.2f)
            {

                // Because the timer is reset only here, shots come at most about every 0.2 s of
                // physics time.
                Fire();
                //攻击时间清零
                timer_attack = 0f;

            }
        }
        else
        {
            findedTarget = FindTarget();
        }



    }


    /// <summary>
    /// Vector2.Angle is unsigned (0 to 180) and is measured from the robot's own right axis, so the
    /// sign comes from y. With an unrotated robot, a direction of (1, 1) gives +45 degrees and (1,
    /// -1) gives -45. When y is exactly 0, neither branch runs and the previous rotation is applied
    /// again.
    /// </summary>
    void ChangeGunRotation(Vector2 moveTarget)
    {
        //角度衡量
        float angle = Vector2.Angle(moveTarget, transform.right);
        //如果瞄准的点在玩家右上方,那么 旋转角度大于0
        if (moveTarget.y > 0)
        {
            target = Quaternion.Euler(0, 0, angle);
        }
        else if (moveTarget.y < 0)//如果瞄准的点在玩家右下方 那么 转角小于0
        {
            target = Quaternion.Euler(0, 0, -angle);


        }
        gun.rotation = target;

    }






    /// <summary>
    /// 得到目标位置
    /// </summary>
    public Transform FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            // The list is reused on every call and cleared here, so candidates from the previous
            // step do not carry over.
            targetEnemy.Clear();
        }
        //以自身为圆心,15为半径范围进行球形搜索,参数为要搜索的图层
        //用2D 版本的需要考虑第三维度的影响.
        enemys = Physics2D.OverlapCircleAll(transform.position, 15, monsterLayer);

        for (int i = 0; i < enemys.Length; i++)
        {
            // Only colliders that are both on monsterLayer and tagged NPC become candidates.
            if (enemys[i].tag == "NPC")
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }



        //用自定义排序 按照距离大小排序
        targetEnemy.Sort((x, y) =>
        {
            // Sorts by ascending distance from the robot, so index 0 is the nearest candidate.
            if (Vector2.Distance(transform.position, x.position) <
            Vector2.Distance(transform.position, y.position))
            {
                return -1;
            }
            if (Vector2.Distance(transform.position, x.position) ==
            Vector2.Distance(transform.position, y.position))
            {
                return 0;
            }
            return 1;
        });
        //排序完毕后 再次进行循环得到 距离最近并能被攻击到的目标
        for (int i = 0; i < targetEnemy.Count; i++)
        {
            // Nearest first: the first candidate with a clear shot wins, and CanAttack has already
            // turned the gun toward it.
            if (CanAttack(targetEnemy[i]))
            {

                return targetEnemy[i];
            }
        }
        return null;
    }




    /// <summary>
    /// The ray starts at the muzzle and only hits colliders in `layer`. It counts as a clear shot
    /// when the first hit within 15 units is tagged NPC, and that hit can be a different NPC
    /// standing in front of the candidate.
    /// </summary>
    public bool CanAttack(Transform findTarget)
    {
        //创建一条能够碰撞结构的线段
        hit = Physics2D.Raycast(point.position, findTarget.position - gun.position, 15, layer);
        if (hit)
        {
            //射线检测到了 就进行方向转化
            if (hit.transform.tag == "NPC")
            {
                ChangeGunRotation(findTarget.position - gun.position);
                return true;
            }
        }
        return false;
    }
}
