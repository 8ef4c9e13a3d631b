/*
 * Copies the texture of the VideoPlayer on the same GameObject into its RawImage each frame, so
 * the video shows in the UI once the player produces a texture.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class BackGroundAnimation : MonoBehaviour {

    public VideoPlayer videoClip;
    private RawImage image;

    private Button login_phone_button;
    private Button login_wechat_button;
    private Button login_qq_button;
    private void Awake()
    {
        videoClip = this.gameObject.GetComponent<VideoPlayer>();
        image = this.gameObject.GetComponent<RawImage>();      
    }
    private void Update()
    {
        // The player's texture stays null until playback yields frames; returning early leaves the
        // image's current texture in place.
        if(videoClip.texture==null)
        {
            return;          
        }
        else
        {
            image.texture = videoClip.texture;
        }
    }

}
