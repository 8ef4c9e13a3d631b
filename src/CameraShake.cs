/*
 * Shakes the view by pointing the player's virtual camera at a helper object that jitters around
 * the player's position for 0.2 s, then hands Follow back to the player. isShake blocks new shakes
 * until the coroutine has restored both the position and the Follow target.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;
    private float shakeTime;
    private GameObject mainCamera;

    private Vector3 mCurPos;

    private GameObject go;

    private void Awake()
    {
        Instance = this;   //单例对象挂载
    }

    private bool isShake = false;

    private float radio = 1;       //抖动幅度
    public float deFactor = 1.0f;

    public void onClickShake()
    {
        if (isShake)
            return;
        // The helper object is created once and reused for every later shake.
        if (go == null)
            go = new GameObject("shake");
        go.transform.position = GameManager.LocalPlayerTransform.position;
        // The start position stays fixed for the whole shake, so the view does not track player
        // movement while it lasts.
        mCurPos = go.transform.position;
        GameManager.LocalPlayerTransform.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().Follow = go.transform;
        isShake = true;
        shakeTime = 0.2f;
        StartCoroutine(ShakeCamera_Time());
    }

    IEnumerator ShakeCamera_Time() //伴随着震幅不停地施行镜头震动
    {
        while (shakeTime > 0)
        {
            // One step runs per fixed update; with a 0.02 s fixed step that is 10 offsets of up to
            // radio units on each axis.
            shakeTime -= Time.fixedDeltaTime;
            float x = Random.Range(-1f, 1f) * radio;
            float y = Random.Range(-1f, 1f) * radio;
            go.transform.position = mCurPos + new Vector3(x, y, 0);
            yield return new WaitForFixedUpdate();

        }
        shakeTime = 0f;
        go.transform.position = mCurPos;
        GameManager.LocalPlayerTransform.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().Follow = GameManager.LocalPlayerTransform;
        isShake = false;
    }
}
