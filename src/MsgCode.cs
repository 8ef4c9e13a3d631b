/*
 * Defines generic message classes that carry a message id plus one to four payload values, each
 * deriving from MsgBase and setting its msgID field. Each class has a constructor taking the id
 * and all payloads, and one taking only the id that sets every payload to its default: null for
 * reference types, zero or false for value types. MsgOneParam also has a parameterless constructor
 * that uses id 0. Payloads are read and written through properties after construction.
 * MsgOneParam.ChangeMsg replaces the id and payload in one call without creating a new object.
 */
using UnityEngine;

/// <summary>
/// 单参数通知
/// </summary>
/// <typeparam name="T"></typeparam>
public class MsgOneParam<T> : MsgBase
{
    private T data;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }
    public MsgOneParam()
    {
        msgID = 0;
        data = default(T);
    }
    public MsgOneParam(ushort tmpMsgId, T tmpData)
    {
        data = tmpData;
        msgID = tmpMsgId;
    }
    public MsgOneParam(ushort tmpMsgId)
    {
        msgID = tmpMsgId;
        data = default(T);
        
    }

    /// <summary>
    /// 改数据
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="tmpData"></param>
    public void ChangeMsg(ushort msg, T tmpData)
    {
        // Only the reference or value held in data is replaced. The previous payload object is not
        // touched.
        data = tmpData;
        msgID = msg;
    }
}

/// <summary>
/// 双参数通知
/// </summary>
/// <typeparam name="T"></typeparam>
public class MsgTwoParam<T, U> : MsgBase
{
    private T data;
    private U dataTwo;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }
    public U DataTwo
    {
        get { return dataTwo; }
        set { dataTwo = value; }
    }
    /// <summary>
    /// The id is an int here but a ushort in the other message classes, so only this class can take
    /// ids above 65535 without a cast.
    /// </summary>
    public MsgTwoParam(int tmpMsgId, T tmpData, U tmpTwo)
    {
        msgID = tmpMsgId;
        data = tmpData;
        dataTwo = tmpTwo;
    }
    public MsgTwoParam(int tmpMsgId)
    {
        msgID = tmpMsgId;
        data = default(T);
        dataTwo = default(U);
    }

}
/// <summary>
/// 3参数通知
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="U"></typeparam>
/// <typeparam name="R"></typeparam>
public class MsgThreeParam<T, U, R> : MsgBase
{
    private T data;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }
    private U dataTwo;
    public U DataTwo
    {
        get { return dataTwo; }
        set { dataTwo = value; }
    }
    private R dateThree;
    public R DataThree
    {
        get { return dateThree; }
        set { dateThree = value; }
    }
    public MsgThreeParam(ushort tmpMsgId, T tmpData, U tmpTwo, R tmpThree)
    {
        data = tmpData;
        dataTwo = tmpTwo;
        dateThree = tmpThree;
        msgID = tmpMsgId;
    }
    public MsgThreeParam(ushort tmpMsgID)
    {
        msgID = tmpMsgID;
        data = default(T);
        dataTwo = default(U);
        // The third payload is set through the DataThree property. Its setter writes the same
        // dateThree field, so this matches the other assignments.
        DataThree = default(R);
    }
}
/// <summary>
/// 4参数通知
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="U"></typeparam>
/// <typeparam name="R"></typeparam>
public class MsgFourParam<T, U, R,V> : MsgBase
{
    private T data;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }
    private U dataTwo;
    public U DataTwo
    {
        get { return dataTwo; }
        set { dataTwo = value; }
    }
    private R dateThree;
    public R DataThree
    {
        get { return dateThree; }
        set { dateThree = value; }
    }
    private V dataFour;

    public V DataFour
    {
        get { return dataFour; }
        set { dataFour = value; }
    }
    /// <summary>
    /// Takes the id and all four payloads. The id-only constructor below sets the third and fourth
    /// through their properties, which write the same fields.
    /// </summary>
    public MsgFourParam(ushort tmpMsgId, T tmpData, U tmpTwo, R tmpThree, V tmpFour)
    {
        data = tmpData;
        dataTwo = tmpTwo;
        dateThree = tmpThree;
        dataFour = tmpFour;
        msgID = tmpMsgId;
    }
    public MsgFourParam(ushort tmpMsgID)
    {
        msgID = tmpMsgID;
        data = default(T);
        dataTwo = default(U);
        DataThree = default(R);
        DataFour = default(V);
    }
}
