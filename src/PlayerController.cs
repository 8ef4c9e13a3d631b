/*
 * Controls a touch-driven player. Each frame Update finds the nearest Enemy-tagged collider within
 * 5 units that a raycast reaches and turns the gun to it; with no such target it turns the gun
 * along towards once enough aiming time has built up. Fire shoots pooled bullets from point with
 * random spread, PlayerMove sets velocity directly, and LateUpdate polls EasyTouch so a touch
 * start sets moveSpeed to 2.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class PlayerController : MonoBehaviour {

    private Animator ani;
    private Rigidbody2D rig;
    private Transform point;
    private Transform gun;
    private Quaternion target;
    private List<Transform> targetEnemy;
    private RaycastHit2D hit;
    private Transform findedTarget;
    private Vector2 towards;

    public LayerMask layer;
    public Vector3 offset;
    public float moveSpeed = 10;
    private UIManager uiManager;
    private float timer;

    private void Awake()
    {
        ani = this.gameObject.GetComponent<Animator>();
        this.rig = this.gameObject.GetComponent<Rigidbody2D>();
        // point is the first child of the gun, which is child 0; both depend on that child layout.
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
        targetEnemy = new List<Transform>();
    }

    // Use this for initialization
    void Start () {
        // Needs a scene object named GameManager that carries a UIManager.
        uiManager = GameObject.Find("GameManager").GetComponent<UIManager>();
    }

    private void LateUpdate() {
        // EasyTouch.current is polled here, once every rendered frame, instead of subscribing, so
        // no touch start is missed.
        Gesture current = EasyTouch.current;
        if (current != null)
        {
            if (current.type == EasyTouch.EvtType.On_TouchStart) {
                On_TouchStart(current);
            }
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        //方法从事件中注销
        EasyTouch.On_TouchStart -= On_TouchStart;

    }

    private void OnDestroy()
    {
        //方法从事件中注销
        EasyTouch.On_TouchStart -= On_TouchStart;
    }


    public void On_TouchStart(Gesture gesture)
    {
        moveSpeed = 2;
    }

    public void PlayerMove(Vector2 target,float speed)
    {
        rig.velocity = target * speed;
    }

    public void Fire()
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet");
        bullet.transform.position = point.position;
        // Random spread from -1 to 1 on x and y is added to the 10 unit velocity, scattering the
        // shot around the aim.
        offset = new Vector2(Random.Range(-1f, 1f),Random.Range(-1f, 1f));
        // For example, point.right (1, 0) and offset (0.5, -0.3) give velocity (10.5, -0.3).
        bullet.GetComponent<Rigidbody2D>().velocity = point.right * 10 + offset;
    }
    
    private void ChangeGunRotation(Vector2 moveTarget)
    {
        // The angle is unsigned, 0 to 180, so y picks the sign; when y is exactly 0 neither branch
        // runs and target keeps its previous rotation. The same holds for x and the flip.
        float angle = Vector2.Angle(moveTarget, transform.right);
        if (moveTarget.x < 0)
        {
            gun.GetComponent<SpriteRenderer>().flipY = true;
        }
        else if(moveTarget.x > 0)
        {
            gun.GetComponent<SpriteRenderer>().flipY = false;
        }
        if (moveTarget.y > 0)
        {
            target = Quaternion.Euler(gun.rotation.x, gun.rotation.y, angle);
        }
        else if(moveTarget.y < 0)
        {
            target = Quaternion.Euler(gun.rotation.x, gun.rotation.y, -angle);
        }
        gun.rotation = target;
    }

    public Transform FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            targetEnemy.Clear();
        }
        // Searches all layers within 5 units; CanAttack turns the gun as a side effect, so the
        // search itself aims at the first reachable target.
        Collider2D[] enemys = Physics2D.OverlapCircleAll((Vector2)transform.position, 5);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].tag == "Enemy")
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }
        targetEnemy.Sort((x,y)=> { 
            if(Vector2.Distance(transform.position,x.position)<Vector2.Distance(transform.position, y.position))
                return -1;
            else if (Vector2.Distance(transform.position, x.position) == Vector2.Distance(transform.position, y.position))
                return 0;
            else
                return 1;

        });
        
        for (int i = 0;i<targetEnemy.Count;i++)
        {
            if (CanAttack(targetEnemy[i].transform))
                return targetEnemy[i].transform;
        }

        return null;
    }

    private void Update()
    {
        findedTarget = FindTarget();
        if (findedTarget != null)
        {
            // timer grows only while a target is found and is never reset here, so once 0.05 s of
            // aiming has built up, every frame without a target aims along towards.
            timer += Time.deltaTime;
            ChangeGunRotation(findedTarget.position - transform.position);
        }
        else
        {
            if (timer > 0.05f)
            {
                ChangeGunRotation(towards);
            }
        }
    }

    public bool CanAttack(Transform findTarget)
    {
        // The ray starts at point, but its direction is taken from the player's centre; it reaches
        // 20 units on layer.
        RaycastHit2D hit =  Physics2D.Raycast(point.position, (findTarget.position - transform.position),20, layer);
        
        if (hit&&hit.transform.tag!="Player"&&hit.transform.tag=="Enemy")
        {
            // The gun turns along the direction from the player to the target.
            ChangeGunRotation(findTarget.position - transform.position);
            return true;
        }
        return false;
    }
}
