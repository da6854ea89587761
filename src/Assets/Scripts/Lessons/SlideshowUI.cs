/*
 * Shows one texture at a time from imageArray in a RawImage and steps forward or back when its two
 * buttons are clicked. Start shows the first texture and wires both buttons. Both handlers share
 * currentImage and wrap around at either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideshowUI : MonoBehaviour
{
    public Texture[] imageArray;
    private int currentImage = 0;
    public RawImage displayImage;
    public Button nextButton;
    public Button prevButton;

    // Start is called before the first frame update
    void Start()
    {
        currentImage = 0;
        // imageArray needs at least one texture here, since index 0 is read directly.
        displayImage.texture = imageArray[currentImage];

        nextButton.onClick.AddListener(OnNextButtonClicked);
        prevButton.onClick.AddListener(OnPrevButtonClicked);
    }

    void OnNextButtonClicked()
    {
        currentImage++;
        // Stepping past the last texture wraps to 0, e.g. with 3 textures 2 → 3 → 0.
        if (currentImage >= imageArray.Length)
        {
            currentImage = 0;
        }
        displayImage.texture = imageArray[currentImage];
    }

    void OnPrevButtonClicked()
    {
        currentImage--;
        // Stepping back from 0 wraps to the last index, e.g. 0 → 2 for 3 textures.
        if (currentImage < 0)
        {
            currentImage = imageArray.Length - 1;
        }
        displayImage.texture = imageArray[currentImage];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
