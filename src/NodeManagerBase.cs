/*
 * Keeps named singly linked chains of NodeBase, one head per string key. AddNode appends to the
 * tail or starts a new chain, and the ReleaseNode overloads either dispose a whole chain and drop
 * its key, or unlink one node found by reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeManagerBase
{
    public Dictionary<string, NodeBase> manager;

    public NodeManagerBase()
    {
        manager = new Dictionary<string, NodeBase>();

    }

    public bool ContainsKey(string name)
    {
        return manager.ContainsKey(name);
    }
    /// <summary>
    /// 添加新的节点
    /// </summary>
    /// <param name="nodeKey">要添加的节点的key</param>
    /// <param name="values">要添加的节点</param>
    public void AddNode(string nodeKey, NodeBase values)
    {
        // Appending walks the whole chain, and a value that already has next brings its followers
        // along.
        if (manager.ContainsKey(nodeKey))
        {
            NodeBase tmp = manager[nodeKey];
            while (tmp.next != null)
            {
                tmp = tmp.next;
            }
            tmp.next = values;
        }
        else
        {
            manager.Add(nodeKey, values);
        }
    }

    public void ReleaseNode(string bundle)
    {
        if (manager.ContainsKey(bundle))
        {
            NodeBase tmp = manager[bundle];
            while (tmp.next != null)
            {
                // The next node is saved before Dispose clears the link; otherwise the walk would
                // stop here.
                NodeBase node = tmp;
                tmp = tmp.next;
                node.Dispose();
            }
            tmp.Dispose();
            manager.Remove(bundle);
        }
    }

    /// <summary>
    /// 遍历所有节点
    /// </summary>
    public virtual void VisitorListNodes(string key)
    {
        if (manager.ContainsKey(key))
        {
            NodeBase tmp = manager[key];
            do
            {
                tmp = tmp.next;
            } while (tmp != null);
        }
    }

    /// <summary>
    /// 强制断开某一个节点
    /// </summary>
    /// <param name="key"></param>
    /// <param name="node"></param>
    public void ReleaseNode(string key, NodeBase node)
    {
        if (manager.ContainsKey(key) == false)
            return;
        NodeBase tmp = manager[key];
        // Removing the head promotes its successor, or drops the key when the head was the only
        // node.
        if (tmp == node)//检测的节点是根节点
        {
            NodeBase tmpRemovedBase = tmp;

            if (tmpRemovedBase.next != null)
            {
                manager[key] = tmp.next;
                tmpRemovedBase.next = null;
            }
            else
            {
                manager.Remove(key);
            }
        }
        else//节点是分支上的节点
        {
            // Stops at the node before the target, and nothing changes if the target is absent.
            // For A, B, C with target B, A then links to C and B is cut loose.
            while (tmp.next != null && tmp.next != node)
            {
                tmp = tmp.next;
            }

            if (tmp.next == null)
                return;

            if (tmp.next.next != null)
            {
                NodeBase nodeBase = tmp.next;
                tmp.next = nodeBase.next;
                nodeBase.next = null;
            }
            else
            {
                tmp.next = null;
            }
        }
    }

    public void Dispose()
    {
        // Clears the dictionary without calling Dispose on any node.
        manager.Clear();
    }
}
