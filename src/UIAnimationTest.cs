using UnityEngine;

/// <summary>
/// Scales the object up from 0.1 toward its original scale along the curve.
/// </summary>
public class UIAnimationTest : MonoBehaviour {
    Transform tran;
    Vector3 previousScale;
    public AnimationCurve curve;
    float x;

    [Range(0.1f, 1)]
    public float durationTime = 1;
	// Use this for initialization
	void Start () {
        previousScale = transform.localScale;
        tran = GetComponent<RectTransform>();
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

    }
	
	// Update is called once per frame
	void Update () {
        // x counts the time since Start, so a late-enabled object still grows in. Example: with
        // duration 0.5, 2 seconds after Start x is 4.
        x += Time.deltaTime / durationTime;
        // Lerps from the current scale each frame, so the approach eases rather than following the
        // curve exactly.
        tran.localScale = Vector3.Lerp(transform.localScale, previousScale, curve.Evaluate(x));
    }
}
