/*
 * Turns the on-screen stick and attack button into game messages. Stick start, drag and end send a
 * PlayerMove message with a direction to CharaterManager. Pressing and releasing attack send
 * PlayerAttack and AttackEnd through this object's own SendMsg. Other scripts reach it through the
 * static instance set in Awake, and swap the attack listeners with RemoveBinding and Binding while
 * the player stands on an item.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using X.Tools; using X.UI;
/// <summary>
/// 摇杆
/// </summary>
/// 
[RequireComponent(typeof(ETCJoystick))]
public class JoyStick : CharoctorBase
{
    private Vector2 target;
    static JoyStick instance;
    public ETCJoystick joystick;
    public ETCButton easyButton;
    MsgTwoParam<float, float> msg = new MsgTwoParam<float, float>((int)GameMsgID.PlayerAttack);
    MsgOneParam<int> tmpmsg = new MsgOneParam<int>((int)GameMsgID.AttackEnd);
    public JoyStick()
    {
    }
    void Awake()
    {
        // The last JoyStick to wake becomes the shared instance, and GetInstance returns null
        // before any Awake.
        instance = this;
    }
    public static JoyStick GetInstance()
    {
        return instance;
    }

    public override void ProcessEvent(MsgBase msg)
    {
    }
    // Use this for initialization
    void Start()
    {
        joystick = transform.GetComponent<ETCJoystick>();
        // The attack button is looked up as a sibling named attack under this object's parent.
        easyButton = transform.parent.Find("attack").GetComponent<ETCButton>();
        joystick.onMoveStart.AddListener(()=>{
            EasyJoystick_On_JoystickMoveStart();
        });
        joystick.onMoveSpeed.AddListener(EasyJoystick_On_JoystickMove);
        joystick.onMoveEnd.AddListener(()=>{
            EasyJoystick_On_JoystickMoveEnd();
        });
        Binding();
    }

    /// <summary>
    /// onMoveStart passes no value, so the axes are read directly. Normalizing keeps only the
    /// direction, and Unity returns the zero vector for a near-zero axis.
    /// </summary>
    private void EasyJoystick_On_JoystickMoveStart()
    {
        if (GameManager.LocalPlayerTransform == null)
        {
            return;
        }
        //旋转调整
        target = new Vector2(joystick.axisX.axisValue, joystick.axisY.axisValue).normalized;
        MsgTwoParam<int, Vector2> msg = new MsgTwoParam<int, Vector2>((int)(GameMsgID.PlayerMove));

        msg.msgID = (int)GameMsgID.PlayerMove;

        msg.DataTwo = target;

        CharaterManager.GetInstance().SendMsg(msg);

    }
    private void EasyJoystick_On_JoystickMove(Vector2 move)
    {
        if (GameManager.LocalPlayerTransform == null)
        {
            return;
        }
        //旋转调整
        target = move.normalized;
        MsgTwoParam<int, Vector2> msg = new MsgTwoParam<int, Vector2>((int)(GameMsgID.PlayerMove));

        msg.msgID = (int)GameMsgID.PlayerMove;

        msg.DataTwo = target;

        CharaterManager.GetInstance().SendMsg(msg);

    }

    private void EasyJoystick_On_JoystickMoveEnd()
    {
        if (GameManager.LocalPlayerTransform == null)
        {
            return;
        }
        MsgTwoParam<int, Vector2> msg = new MsgTwoParam<int, Vector2>((int)(GameMsgID.PlayerMove));
        msg.msgID = (int)GameMsgID.PlayerMove;
        // Movement ends with a zero direction, which NetworkBehaviour passes unchanged to
        // PlayerControll.PlayerMove.
        msg.DataTwo = Vector2.zero;
        CharaterManager.GetInstance().SendMsg(msg);
    }

    private void EasyButton_On_ShootButtonPress()
    {
        // The field message is reused for every press, and its two random values in [0, 1] reach
        // PlayerControll.Fire as its two arguments.
        msg.msgID = (int)GameMsgID.PlayerAttack;
        msg.Data = Random.Range(0, 1f);
        msg.DataTwo = Random.Range(0, 1f);
        SendMsg(msg);
    }
    public void RemoveBinding()
    {
        // Removes every onPressed and onUp listener, including the two added in Binding.
        easyButton.onPressed.RemoveAllListeners();
        easyButton.onUp.RemoveAllListeners();
    }
    public void Binding()
    {
        // Calling Binding twice without RemoveBinding between adds each listener again, so one
        // press would send two attack messages.
        easyButton.onPressed.AddListener(()=>{
            EasyButton_On_ShootButtonPress();
        });
        easyButton.onUp.AddListener(()=>{
            EasyButton_On_ShootButtonUP();
        });
    }

    private void EasyButton_On_ShootButtonUP()
    {
        tmpmsg.msgID = (int)GameMsgID.AttackEnd;
        SendMsg(tmpmsg);
    }
}
