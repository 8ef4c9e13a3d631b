/*
 * Singly linked node whose Dispose only cuts the link to the next node.
 */
using UnityEngine;

public class NodeBase
{
    public NodeBase next;

    public NodeBase()
    {
        next = null;
    }

    public NodeBase(NodeBase tmpNext)
    {
        next = tmpNext;
    }

    public virtual void Dispose()
    {
        next = null;
    }

}
