/*
 * Singly linked list node holding one MonoBase, with next starting as null.
 */
using UnityEngine;

public class EventNode
{
    public MonoBase data;
    public EventNode next;
    public EventNode(MonoBase tmp)
    {
        data = tmp;
        next = null;
    }
}
