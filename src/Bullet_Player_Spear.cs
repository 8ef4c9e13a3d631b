/*
 * A player spear. An NPC with a Rigidbody2D is pushed 45000 away from the spear, and both NPCs and
 * Boxes go through CritDamage, while other contacts are ignored.
 */
using UnityEngine;

public class Bullet_Player_Spear : PlayerBulletBase
{
    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("NPC"))
        {
            if (c.GetComponent<Rigidbody2D>())
            {
                c.GetComponent<Rigidbody2D>().AddForce((c.transform.position - this.transform.position).normalized * 45000);
            }
            CritDamage(c.gameObject);
        }
        else if (c.CompareTag("Box"))
        {
            CritDamage(c.gameObject);
        }
    }
}
