/*
 * MonoBehaviour base that makes every subclass handle routed MsgBase messages.
 */
using UnityEngine;

public abstract class MonoBase : MonoBehaviour
{
    public abstract void ProcessEvent(MsgBase tmpMsg);
}
