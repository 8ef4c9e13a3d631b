/*
 * Runs a boss loop: pick an attack sequence by distance, run each attack 1 to 1.5 seconds apart,
 * move for 2 to 3 seconds, then unlock. Choosing a sequence sets lockState, and only end or an
 * unknown attack code clears it, so FixedUpdate starts one sequence per loop. attackType is a
 * string of digit codes indexed by attackX. Each attack coroutine calls Attack when done, which
 * moves on to the next code or to Move. RecvDamage drops coins once at 80% health and once at 30%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Soul1409 : NPCBase
{
    //攻击攻击口
    private Transform point;
    //目标玩家
    private Transform target;
    //时间
    private float moveTime = 0;
    //与玩家的距离
    private float disToTarget = 0;
    //攻击方式
    private string attackType;
    /// <summary>
    /// Index of the next code in attackType.
    /// </summary>
    private int attackX;
    private float timer = 0;
    private Vector3 direction;

    //锁定形态
    private bool lockState;
    //子弹的方向
    private float angle;

    //测试标记
    private bool one = true;
    /// <summary>
    /// one and two are one-shot flags for the 80% and 30% coin drops in RecvDamage.
    /// </summary>
    private bool two = true;
    #region point 1 
    void Start()
    {
        // The second child is the muzzle for every attack and effect.
        point = transform.GetChild(1);
        target = GameManager.LocalPlayerTransform;
        ani = gameObject.GetComponent<Animator>();
        npc_type = NPCType.Boss;
    }
    #endregion

    #region point 2
    private void FixedUpdate()
    {
        if (!lockState)
        {
            selectAttackTypeByDistance();
        }
    }

    /// <summary>
    /// 根据与目标距离选择攻击方式
    /// </summary>
    private void selectAttackTypeByDistance()
    {
        // Locking first stops FixedUpdate from choosing again while the sequence and the move are
        // still running.
        lockState = true;
        disToTarget = Vector2.Distance(target.position, transform.position);
        // Example: at 10 units the 8 to 12 band gives "312", so attacks 3, 1 and 2 run in that
        // order, then Move.
        if (disToTarget > 16)
        {
            attackType = "4";
        }

        else if (disToTarget > 12)
        {
            attackType = "13";
        }

        else if (disToTarget > 8)
        {
            attackType = "312";
        }

        else if (disToTarget > 5)
        {
            attackType = "231";
        }

        else
        {
            attackType = "32";
        }
        attackX = 0;
        Attack();
    }

    /// <summary>
    /// 攻击流程
    /// </summary>
    private void Attack()
    {
        //从转换出的攻击方式中依次启动动作
        if (attackX < attackType.Length)
        {
            // timer is reused here as the delay before each attack.
            timer = Random.Range(1f, 1.5f);
            Invoke("startAttack", timer);
        }

        //跳出方式转为移动
        else
        {
            Move();
        }

    }

    /// <summary>
    /// Called by Invoke. It converts the current char to a one-character string for the switch,
    /// then advances attackX; the coroutine later calls Attack, which reads the advanced index.
    /// </summary>
    private void startAttack()
    {
        startAttack(attackType[attackX] + string.Empty);
        attackX++;
    }
    #endregion

    #region point 3
    private void Move()
    {
        // Speed is reset to 7 on every move.
        Speed = 7;
        disToTarget = Vector2.Distance(target.position, transform.position);
        //move向Target
        if (disToTarget > 16)
        {
            // Beyond 16 units the boss heads straight at the target.
            direction = target.position - transform.position;
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
            timer = Random.Range(2f, 3f);
        }

        //move向Target 的同时，有一个切向移动的速度
        else if (disToTarget > 5)
        {
            direction = target.position - transform.position;
            // The integer Range adds −60 to 59 per axis to a direction under 16 units long, so the
            // heading is largely random with a pull toward the target.
            transform.GetComponent<Rigidbody2D>().velocity = (new Vector3(direction.x + Random.Range(-60, 60), direction.y + Random.Range(-60, 60), direction.z)).normalized * Speed;
            timer = Random.Range(2f, 3f);
        }

        //远离Target，并有切向的速度
        else
        {
            // Within 5 units the base direction points away from the target.
            direction = transform.position - target.position;
            transform.GetComponent<Rigidbody2D>().velocity = (new Vector3(direction.x + Random.Range(-60, 60), direction.y + Random.Range(-60, 60), direction.z)).normalized * Speed;
            timer = Random.Range(2f, 3f);

        }

        // end only clears the lock after the move time; the velocity set here stays as it is.
        Invoke("end", timer);

    }

    //移动后脱离锁定状态
    private void end()
    {
        lockState = false;
    }
    #endregion

    #region BossAttack
    /// <summary>
    /// An unknown code logs an error and unlocks without calling Attack, which drops the rest of
    /// the sequence and skips Move.
    /// </summary>
    private void startAttack(string num)
    {
        switch (num)
        {
            case "1":
                StartCoroutine(BossAttack_01());
                break;

            case "2":
                StartCoroutine(BossAttack_02());
                break;

            case "3":
                StartCoroutine(BossAttack_03());
                break;

            case "4":
                StartCoroutine(BossAttack_04());
                break;

            default:
                Debug.LogError("attack error!");
                lockState = false;
                break;
        }
    }

    public override void Dead()
    {
        // After the base death handling, the pass panel is shown.
        base.Dead();
        UIManager.instance.showPassPanel();
    }

    /// <summary>
    /// Fires five volleys 0.5 seconds apart, each re-aimed at the target's current position. The
    /// effect stays parented to the boss until the finish animation, is recycled, and then Attack
    /// continues the sequence.
    /// </summary>
    private IEnumerator BossAttack_01()
    {
        GameObject effect = ObjectPool.GetInstance().GetObj("effect_soul_skill_01");
        effect.transform.position = point.position;
        effect.transform.SetParent(transform);
        ani.SetTrigger("attack");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 5; i++)
        {
            Vector2 toTarget = (target.transform.position - point.transform.position).normalized;
            // Vector2.Angle is unsigned (0 to 180), so the target's side above or below point
            // gives the sign.
            if (toTarget.y > 0)
            {
                angle = Vector2.Angle(transform.right, toTarget) * Mathf.Deg2Rad;
            }
            else
            {
                angle = Vector2.Angle(transform.right, toTarget) * Mathf.Deg2Rad * -1;
            }
            float deltaAngle = 30 * Mathf.Deg2Rad; //两个子弹之间的角度差
            // j runs 0 to 2 on one side and 1 to 2 on the other, so the centre bullet is spawned
            // once. That gives 5 bullets at −60°, −30°, 0°, +30° and +60°, each at speed 10.
            for (int j = 0; j < 3; j++)
            {
                GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
                bullet.GetComponent<NPCBulletBase>().Damage = Damage;
                bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
                bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle - j * deltaAngle) * 0.01f,
                                                                         Mathf.Sin(angle - j * deltaAngle) * 0.01f);
                bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 10;
            }
            for (int j = 1; j < 3; j++)
            {

                GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
                bullet.GetComponent<NPCBulletBase>().Damage = Damage;
                bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
                bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle + j * deltaAngle) * 0.01f,
                                                                           Mathf.Sin(angle + j * deltaAngle) * 0.01f);
                bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 10;
            }
            yield return new WaitForSeconds(0.5f);
        }
        ani.SetBool("finish", true);
        effect.GetComponent<Animator>().SetBool("finish", true);
        yield return new WaitForSeconds(0.5f);
        ObjectPool.GetInstance().RecycleObj(effect);
        ani.SetBool("finish", false);
        Attack();
    }

    /// <summary>
    /// Fires one burst of 15 mine bullets 8° apart, from −56° to +56° around the target direction.
    /// Each moves at a random speed of 21 to 30 units per second.
    /// </summary>
    private IEnumerator BossAttack_02()
    {

        ani.SetTrigger("fire");
        yield return new WaitForSeconds(0.5f);
        GameObject effect = ObjectPool.GetInstance().GetObj("effect_soul_skill_02");
        effect.transform.position = point.position;
        effect.transform.SetParent(transform);
        Vector2 toTarget = (target.transform.position - point.transform.position).normalized;
        if (toTarget.y > 0)
        {
            angle = Vector2.Angle(transform.right, toTarget) * Mathf.Deg2Rad;
        }
        else
        {
            angle = Vector2.Angle(transform.right, toTarget) * Mathf.Deg2Rad * -1;
        }
        float deltaAngle = 8 * Mathf.Deg2Rad;          //两个子弹之间的角度差
        for (int j = 0; j < 8; j++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_npc_mine");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle - j * deltaAngle) * 0.01f,
                                                                     Mathf.Sin(angle - j * deltaAngle) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 30 * Random.Range(0.7f, 1);
        }
        for (int j = 1; j < 8; j++)
        {

            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_npc_mine");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle + j * deltaAngle) * 0.01f,
                                                                       Mathf.Sin(angle + j * deltaAngle) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 30 * Random.Range(0.7f, 1);
        }
        // Attack is called right after the burst, so the next delay starts without waiting for an
        // animation.
        ani.SetTrigger("finish");

        Attack();
    }

    /// <summary>
    /// Fires six robot bullets 60° apart around point, starting along world +x. Each moves at 18.9
    /// to 27 units per second.
    /// </summary>
    private IEnumerator BossAttack_03()
    {
        ani.SetTrigger("fire");
        yield return new WaitForSeconds(0.5f);

        GameObject effect = ObjectPool.GetInstance().GetObj("effect_soul_skill_02");
        effect.transform.position = point.position;
        effect.transform.SetParent(transform);
        //bullet_npc_robot
        float deltaAngle = 60 * Mathf.Deg2Rad;
        for (int j = 0; j < 6; j++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_npc_robot");
            // Damage is set through NPCBase on this bullet type, not NPCBulletBase.
            bullet.GetComponent<NPCBase>().Damage = Damage;
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(j * deltaAngle) * 0.01f,
                                                                     Mathf.Sin(j * deltaAngle) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 27 * Random.Range(0.7f, 1);
        }
        Attack();
    }

    /// <summary>
    /// Fires four split bullets 90° apart, starting along world +x, at a slow 3 units per second.
    /// </summary>
    private IEnumerator BossAttack_04()
    {
        ani.SetTrigger("fire");
        yield return new WaitForSeconds(0.5f);

        GameObject effect = ObjectPool.GetInstance().GetObj("effect_soul_skill_02");
        effect.transform.position = point.position;
        effect.transform.SetParent(transform);
        float deltaAngle = 90 * Mathf.Deg2Rad;
        for (int j = 0; j < 4; j++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_npc_split");
            bullet.name = "big";
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(j * deltaAngle) * 0.01f,
                                                                     Mathf.Sin(j * deltaAngle) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 3;
        }
        Attack();
    }

    #endregion

    #region 形变部分

    /// <summary>
    /// Shows a hit number for non-zero damage, subtracts the damage, checks the coin thresholds,
    /// and on zero or less clamps HP to 0 and calls Death.
    /// </summary>
    public override void RecvDamage(int data)
    {

        if (data != 0)
        {
            UIManager.instance.onShowHud(gameObject, data);
        }
        HP -= data;
        // The float cast avoids integer division. The 30% check runs first, so a hit from 100 to
        // 25 of 100 HP grants only the 30% drop; the 80% drop follows on the next hit.
        if ((float)HP / HPMax <= 0.3 && two)
        {
            // The integer Range gives 10 to 15 coins here and 10 to 20 at the 80% mark.
            Coin(0, Random.Range(10, 16), 0);
            two = false;
        }
        else if ((float)HP / HPMax <= 0.8 && one)
        {

            Coin(0, Random.Range(10, 21), 0);
            one = false;

        }

        if (HP <= 0)
        {
            HP = 0;
            Death();
        }
    }
    #endregion
}
