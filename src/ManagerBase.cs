/*
 * Sends each message to a singly linked chain of EventNode receivers kept per message id in
 * eventTree. RegistMsg adds a node at the end of the chain, so receivers run in the order they
 * registered. UnRegistMsg takes every node of a given mono out of the chain. ProcessEvent walks
 * the chain for the message's id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message manager: keeps, per message id, a chain of EventNode receivers, and hands each
/// message it processes to every receiver registered for that message's id, in the order they
/// registered.
/// </summary>
public class ManagerBase : MonoBase
{
    public Dictionary<int, EventNode> eventTree = new Dictionary<int, EventNode>();

    public void RegistMsg(MonoBase mono, params int[] msgs)
    {
        if (msgs == null) return;
        for (int i = 0; i < msgs.Length; i++)
        {
            EventNode node = new EventNode(mono);
            if (!eventTree.ContainsKey(msgs[i]))
            {
                eventTree.Add(msgs[i], node);
                continue;
            }
            EventNode tmp = eventTree[msgs[i]];
            // Registering the same mono twice for one id adds two nodes, so it gets each message
            // twice.
            while (tmp.next != null)
            {
                tmp = tmp.next;
            }
            tmp.next = node;
        }
    }

    public void UnRegistMsg(MonoBase mono, params int[] msgs)
    {
        if (msgs == null) return;
        for (int i = 0; i < msgs.Length; i++)
        {
            EventNode tmp;
            if (!eventTree.TryGetValue(msgs[i], out tmp)) continue;
            EventNode prev = null;
            // Every match is taken out, not only the first. prev stays on the last kept node, so
            // for K, M, M both M nodes are skipped and K.next ends null.
            for (; tmp != null; tmp = tmp.next)
            {
                if (!ReferenceEquals(tmp.data, mono)) prev = tmp;
                else if (prev == null) eventTree[msgs[i]] = tmp.next;
                else prev.next = tmp.next;
            }
            // A chain emptied this way leaves null under its id. Removing the id keeps RegistMsg
            // from walking tmp.next on that null.
            if (eventTree[msgs[i]] == null) eventTree.Remove(msgs[i]);
        }
    }

    public override void ProcessEvent(MsgBase tmpMsg)
    {
        EventNode tmp;
        // A message whose id has no receivers is dropped without error.
        if (!eventTree.TryGetValue(tmpMsg.msgID, out tmp)) return;
        while (tmp != null)
        {
            tmp.data.ProcessEvent(tmpMsg);
            tmp = tmp.next;
        }
    }
}
