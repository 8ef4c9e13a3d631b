using UnityEngine;

public class SkillTest : PlayerBulletBase
{
    Transform point;
    // Start is called before the first frame update
    void Start()
    {
        point = transform.GetChild(0);
    }
    
    private void OnTriggerEnter2D(Collider2D c)
    {
        // Boxes are killed outright through NPCBase. NPCs of the current sub-room take a knockback and crit damage.
        if (c.CompareTag("Box"))
        {
            c.GetComponent<NPCBase>().Death();
        }
        else if (c.gameObject.CompareTag("NPC") && c.GetComponent<NPCBase>().SubRoom_ID == GameManager.current_room.subroomID)
        {
            if (c.GetComponent<Rigidbody2D>() != null) c.gameObject.GetComponent<Rigidbody2D>().AddForce((c.transform.position - transform.position).normalized * 10000);
            CritDamage(c.gameObject);
        }
        // The impact effect and self-destroy happen on any trigger contact, not only on NPCs or
        // boxes.
        ObjectPool.GetInstance().GetObj("soldier_skill_effect").transform.position = point.position;
        Destroy(gameObject);
    }
}
