/*
 * Holds a single compile-time constant, MsgSpan, for other code.
 */
using UnityEngine;


public class FrameTools
{
    public const int MsgSpan = 3000;
}
