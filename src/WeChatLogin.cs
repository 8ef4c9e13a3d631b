/*
 * Declares an empty Unity component that adds no behaviour when attached to a GameObject.
 */
using UnityEngine;

public class WeChatLogin : MonoBehaviour {

}
