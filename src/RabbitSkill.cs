/*
 * Pulls an effect toward Target each frame, moving four times the remaining offset per second so
 * it slows as it closes in. It clears the Animator's isAlive flag once within 1 unit. EffectClose
 * drops the target and pools the object; Yabee calls the target's NPCBase.Yabee, or pools the
 * object when the target has none.
 */
using System.Collections;
using UnityEngine;

public class RabbitSkill : MonoBehaviour
{
    public Transform Target;
    private Animator ani;
    private float disToTar;
    // Start is called before the first frame update
    void Start()
    {
        ani = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Target == null) return;
        // Distance is checked before the move, so isAlive clears on the frame after the effect
        // comes within 1 unit.
        disToTar = Vector3.Distance(transform.position, Target.position);
        if (disToTar < 1f) ani.SetBool("isAlive",false);
        if (Target != null) transform.Translate((Target.position - transform.position) * Time.deltaTime * 4f);
    }

    /// <summary>
    /// 倒计时关闭效果物体
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseObj()
    {
        yield return new WaitForSeconds(5f);
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    void EffectClose()
    {
        Target = null;
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    /// <summary>
    /// 落地特效
    /// </summary>
    void Yabee()
    {
        // Target must still be set here; after EffectClose it is null.
        if (Target.GetComponent<NPCBase>())
        {
            Target.GetComponent<NPCBase>().Yabee();
        }
        else
        {
            ObjectPool.GetInstance().RecycleObj(gameObject);
        }
    }
}
