using UnityEngine;
using System.Collections;

public class SpriteStretch : MonoBehaviour {
 
    /// <summary>
    /// Horizontal fits the width, Vertical fits the height, and Both fits each axis on its own, so
    /// aspect ratio can change.
    /// </summary>
    public enum Stretch { Horizontal, Vertical, Both};// the type of stretch the sprite will be set to
    public Stretch stretchDirection;
    private SpriteRenderer sprite;
    private Transform _thisTransform;
    /// <summary>
    /// Added to the computed scale factor, not to a size in world units.
    /// </summary>
    public Vector2 offset = new Vector2(0,0); //the extra the sprite will have to be stretched to come off screen
     
	// Use this for initialization
	void Start ()
    {
        _thisTransform = transform;
        sprite = GetComponent<SpriteRenderer>(); //gets the sprite renderer component
        StartCoroutine("stretch"); //stretches the sprite to the camera
	}
    IEnumerator stretch() 
    {
        // Waits one frame so the camera and screen size are settled before measuring.
        yield return new WaitForEndOfFrame();
        scale();
    }
    void scale()
    {
     
        //calculates width and height of screen in game units
       
        float height = Camera.main.orthographicSize * 2;
        // With orthographicSize 5 on a 1920x1080 screen, the height is 10 units and the width is
        // 10 / 1080 * 1920 ≈ 17.8 units.
        float width = height / Screen.height * Screen.width;
     
        //finds the scale of sprite compared to the screen, adds offset
        float xScale = width / sprite.sprite.bounds.size.x;// calcualtes the stretch that has to be done horizontally to fit the sprite to the screen
        xScale += offset.x;
        float yScale = height / sprite.sprite.bounds.size.y;// does the same but vertically
        yScale += offset.y;
     
        //changes scale to fit screen
        switch (stretchDirection)
        {
            case Stretch.Horizontal:
                _thisTransform.localScale = new Vector3(xScale, _thisTransform.localScale.y, _thisTransform.localScale.z);
                break;
            case Stretch.Vertical:
                _thisTransform.localScale = new Vector3(_thisTransform.localScale.x, yScale, _thisTransform.localScale.z);
                break;
            case Stretch.Both:
                _thisTransform.localScale = new Vector3(xScale, yScale, _thisTransform.localScale.z);
                break;
        }
    }
}
