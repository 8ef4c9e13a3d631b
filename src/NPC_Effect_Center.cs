/*
 * Returns its object to the pool 0.25 s after every enable, giving each pooled appearance a fixed
 * lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPC_Effect_Center : MonoBehaviour
{

    private IEnumerator CloseCenter()
    {
        yield return new WaitForSeconds(0.25f);
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }

    private void OnEnable()
    {
        StartCoroutine(CloseCenter());
    }
}
