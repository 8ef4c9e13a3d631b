/*
 * Leaves an afterimage trail. Every 0.1 s, if the object has moved since its position was sampled
 * 0.05 s earlier, it spawns renderClone at that older position with the current sprite and
 * rotation.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    public GameObject renderClone;

    private Vector3 delayPos;

    // Start is called before the first frame update
    void Start()
    {
        getGameObjPos();
        productGhost();
    }

    private void productGhost(){
        Sprite sprite = GetComponent<SpriteRenderer>().sprite;
        if (delayPos != transform.position)
        {
            GameObject temp = Instantiate(renderClone, delayPos, transform.rotation);
            temp.GetComponent<SpriteRenderer>().sprite = sprite;
        }
        // Invoke finds methods by name, so renaming getGameObjPos or productGhost silently stops
        // the trail.
        Invoke("getGameObjPos", .05f);

        Invoke("productGhost", .1f);
    }

    private void getGameObjPos(){
        delayPos = transform.position;
    }
}
