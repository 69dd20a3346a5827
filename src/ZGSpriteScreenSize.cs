/*
 * Scales this transform so the sprite's bounds span the main orthographic camera's view. The scale
 * is recomputed at Start, when Change rereads the stored screen mode, and in Update whenever the
 * device orientation differs from the one recorded at the last resize.
 */
using UnityEngine;

public class ZGSpriteScreenSize : MonoBehaviour {

    public SpriteRenderer _sprite;
    DeviceOrientation orientation;
    bool _landScape = true;
    public void Change()
    {
        // Only a stored Portrait mode switches to the narrow layout; every other value keeps
        // landscape.
        ScreenOrientation mode = (ScreenOrientation)PlayerPrefs.GetInt("ScrreenMode", 3);
        if(mode == ScreenOrientation.Portrait)
            _landScape = false;
        else
            _landScape = true;
        ResizeSpriteToScreen();

    }
    void Start()
    {
        ResizeSpriteToScreen();
    }

    void Update()
    {
        if (orientation != Input.deviceOrientation)
        {
            ResizeSpriteToScreen();
        }
    }

    void ResizeSpriteToScreen()
    {
       
        if (_sprite == null)
            return;
        if (_landScape)
        {
            float width = _sprite.sprite.bounds.size.x;
            float height = _sprite.sprite.bounds.size.y;

            // Example: orthographicSize 5 gives a world height of 10. On a 1920 by 1080 screen
            // that makes the world width about 17.8, so a 4 by 2 sprite scales to about 4.44 by 5.
            float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
            float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;

            Vector3 scaleFactor = Vector3.zero;
            scaleFactor.x = worldScreenWidth / width;
            scaleFactor.y = worldScreenHeight / height;

            transform.localScale = scaleFactor;
        }
        else
        {
            float width = _sprite.sprite.bounds.size.x;
            float height = _sprite.sprite.bounds.size.y;

            float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
            float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;

            Vector3 scaleFactor = Vector3.zero;
            // Portrait stretches the horizontal scale to 1.75 times an exact fit.
            scaleFactor.x = worldScreenWidth / width * 1.75f;
            scaleFactor.y = worldScreenHeight / height;

            transform.localScale = scaleFactor;
        }
        orientation = Input.deviceOrientation;
    }

}
