/*
 * Message with an integer id; GetManager rounds that id down to a multiple of FrameTools.MsgSpan,
 * and subclasses can supply network bytes and a state byte.
 */
using UnityEngine;

public class MsgBase
{
    public int msgID;

    public MsgBase(int tmpMsg)
    {
        msgID = tmpMsg;
    }
	
	public MsgBase(byte[] arr)
	{
	
	}

    public MsgBase()
    {
        msgID = 0;
    }

    public int GetManager()
    {
        // Integer division drops the remainder: with a span of 100, id 345 gives 3 and then 300.
        int tmp = msgID / FrameTools.MsgSpan;
        return tmp * FrameTools.MsgSpan;
    }

    public void ChangeEventId(int tmpid)
    {
        msgID = tmpid;

    }


    public virtual byte[] GetNetBytes()
    {
        return null;
    }

    public virtual byte GetState()
    {
        return 127;
    }
}
