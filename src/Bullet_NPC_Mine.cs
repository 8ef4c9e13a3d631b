/*
 * A mine that brakes itself after launch. On its first trigger contact it explodes into a pooled
 * BoomEffect and destroys itself rather than going back to the pool.
 */
using System.Collections;
using UnityEngine;

public class Bullet_NPC_Mine : MonoBehaviour
{
    private Rigidbody2D rig;

    private Vector2 speed;

    private void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        StartCoroutine(SlowDown());
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        ObjectPool.GetInstance().GetObj("BoomEffect").transform.position = transform.position;
        Destroy(gameObject);
    }

    private IEnumerator SlowDown()
    {
        speed = rig.velocity.normalized;
        // Each fixed step takes 0.8 off the speed along the launch direction. Launched at 3, it
        // goes 3, 2.2, 1.4, 0.6, then -0.2 (magnitude 0.2), so the loop ends and the velocity is
        // zeroed.
        while (rig.velocity.magnitude > 0.4f)
        {
            rig.velocity -= speed * 0.8f;
            yield return new WaitForFixedUpdate();
        }
        rig.velocity = Vector2.zero;
    }
}
