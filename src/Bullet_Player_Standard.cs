using UnityEngine;

/// <summary>
/// Player bullet with only inherited behaviour.
/// </summary>
public class Bullet_Player_Standard : PlayerBulletBase
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
