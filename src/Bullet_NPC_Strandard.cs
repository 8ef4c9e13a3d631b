using UnityEngine;

/// <summary>
/// Enemy bullet with only inherited behaviour.
/// </summary>
public class Bullet_NPC_Strandard : NPCBulletBase
{
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
