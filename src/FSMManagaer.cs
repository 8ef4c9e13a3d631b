/*
 * Holds a fixed number of states, filled in order by AddState, and runs one of them at a time by
 * index; curState is -1 until the first ChangeState.
 */
using UnityEngine;
using UnityEngine.UI;


public class FSMManagaer
{
    public FSMBase[] allState;
    /// <summary>
    /// 记录当前索引值，防止修改数组元素大于数组长度
    /// </summary>
    private int curIndex;

    public int curState;

    public FSMManagaer(int count)
    {
        allState = new FSMBase[count];
        curIndex = 0;
        curState = -1;
    }

    public void AddState(FSMBase tmpBase)
    {
        // Once the array is full, further states are ignored.
        if (curIndex < allState.Length)
        {
            allState[curIndex] = tmpBase;
            curIndex++;
        }
    }

    /// <summary>
    /// index must name a filled slot. A new index calls OnLeave on the old state before OnEnter on
    /// the new one, and the same index just runs Update.
    /// </summary>
    public void ChangeState(int index)
    {
        if (curState != index)//切换状态
        {
            if (curState != -1)
            {
                allState[curState].OnLeave();
            }
            allState[index].OnEnter();
            curState = index;
        }
        else
        {
            Update();//不切换状态
        }
    }

    /// <summary>
    /// 不切换状态，还在当前状态
    /// </summary>
    public void Update()
    {
        if (curState != -1)//判断状态是否为空（切换状态时有中间态 为-1）
        {
            allState[curState].Update();
        }
    }
}
