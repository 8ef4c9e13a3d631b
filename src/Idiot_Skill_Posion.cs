/*
 * Short-lived trigger that calls IdiotPoison on each NPC-tagged collider entering it and destroys
 * itself five seconds after Start. The RecoverNPC coroutine freezes an NPC for two seconds. It
 * disables its NPCBase, its Animator if present and its velocity, and shows a pooled Dizziness
 * marker before undoing all of this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Idiot_Skill_Posion : MonoBehaviour
{
    private Animator ani;
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("NPC"))
        {
            c.GetComponent<NPCBase>().IdiotPoison();
        }
    }

    IEnumerator RecoverNPC(GameObject c)
    {
        c.GetComponent<NPCBase>().enabled = false;
        if (c.GetComponent<Animator>())
        {
            // The Animator is kept in a field so the same one can be re-enabled after the wait.
            ani = c.gameObject.GetComponent<Animator>();
            ani.enabled = false;
        }
        if (c.GetComponent<Rigidbody2D>()){
            c.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
       
        GameObject Dizziness = ObjectPool.GetInstance().GetObj("Dizziness");
        // The marker sits half the renderer's size.y above the NPC, so the NPC needs a
        // SpriteRenderer.
        Dizziness.transform.position = c.transform.position + new Vector3(0, c.GetComponent<SpriteRenderer>().size.y / 2, 0);

     
        yield return new WaitForSeconds(2f);
        ObjectPool.GetInstance().RecycleObj(Dizziness);
        if (ani)
        {
            ani.enabled = true;
            Debug.Log(ani.gameObject.name);
        }
        c.GetComponent<NPCBase>().enabled = true;
    }

    void Start()
    {
        Destroy(gameObject, 5f);
    }
}
