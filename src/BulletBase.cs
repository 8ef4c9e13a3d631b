using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the type, the damage and the hit-effect pool name that player and enemy bullets share.
/// </summary>
public class BulletBase : ArticleBase
{
    private int typeID;
    public int Bullet_Type { set { typeID = value; } get { return typeID; } }
    private int damage;
    public int Damage { set { damage = value; } get { return damage; } }

    private string effect;
    public string Effect { set { effect = value; } get { return effect; } }

    Quaternion targetQua;
    /// <summary>
    /// The angle is unsigned, so the sign of moveTarget.y decides its sign; y of 0 counts as up.
    /// </summary>
    protected Quaternion ChangeGunRotation(Vector2 moveTarget, Transform gun, bool aim, bool turn)
    {
        float angle = Vector2.Angle(moveTarget, Vector2.right);
        if (moveTarget.y >= 0)
        {
            targetQua = Quaternion.Euler(0, 0, angle);
        }
        else if (moveTarget.y < 0)
        {
            targetQua = Quaternion.Euler(0, 0, -angle);
        }

        return targetQua;
    }
}
