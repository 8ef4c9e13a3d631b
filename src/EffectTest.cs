using UnityEngine;

public class EffectTest : MonoBehaviour
{
    public float speed = 5;

    public Sprite[] ani;

    private int index;

    private SpriteRenderer render;
    // Use this for initialization
    void Start ()
    {
        render = this.gameObject.GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Frame from elapsed time, e.g. speed 5 at 2.3s gives 11 % 8 = frame 3; ani must not be
        // empty.
        index = (int)(Time.time *  speed) % ani.Length;
        render.sprite = ani[index];
	}
}
