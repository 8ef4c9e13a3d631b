/*
 * Cycles the Image on this GameObject through the ani sprites at speed frames per second of game
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectTest_Image : MonoBehaviour {

	public Sprite[] ani;
	public float speed=5;
	private int index;
	private Image render;
	private void Start () {
		render = this.gameObject.GetComponent<Image>();
	}
	private void Update () {
		// Example: Time.time 2.3, speed 5, four sprites gives (int)11.5 = 11, and 11 % 4 = 3.
		index = (int)(Time.time * speed) % ani.Length;
		render.sprite = ani [index];
	}
}
