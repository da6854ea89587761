/*
 * Lesson page driven by on-screen buttons and a gamepad D-pad. InitPage binds the buttons; the
 * next and previous methods step currentImageIndex through the base lookup and show or hide the
 * prev, next and finish buttons at the ends. Update acts on the latest D-pad vector at most once
 * per 0.2 s, mapping right or up to next (or finish at the last entry) and left or down to
 * previous. Finishing posts completion and then ends the page, which unhooks the buttons, stops
 * sound, resumes the background video and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public class LessonPage : AbstractBaseLessonPage
{

    LessonImage currentLessonImage;
    private Vector2 dpadInput;
    private InputActions controls;
    private float lastDpadInputTime;
    /// <summary>
    /// Minimum seconds between D-pad steps, so holding the pad repeats a step every 0.2 s.
    /// </summary>
    private float dpadCooldown = 0.2f; // Adjust as needed

    private void Awake()
    {
        // Created in Awake so it exists before OnEnable subscribes to it.
        controls = new InputActions();
    }

    private void OnEnable()
    {
        controls.Enable();
        controls.UI.DPad.performed += OnDPadInput;
        // canceled also writes the vector, resetting dpadInput to zero on release so Update stops
        // stepping.
        controls.UI.DPad.canceled += OnDPadInput;
    }

    private void OnDisable()
    {
        controls.UI.DPad.performed -= OnDPadInput;
        controls.UI.DPad.canceled -= OnDPadInput;
        controls.Disable();
    }

    #region Initialize
   

    public override void InitPage(List<LessonImage> lessonImageList, bool shouldPlaySound = true)
    {

        // shouldPlaySound is not forwarded, so the first entry always plays its sound through the
        // default true.
        base.InitPage(lessonImageList);
        // base.InitPage left currentImageIndex at 1, so this fetches the first entry again.
        currentLessonImage = GetLessonImage(currentImageIndex);
        
        nextButton.onClick.AddListener(NextLessonImage);
        prevButton.onClick.AddListener(PreviousLessonImage);
        // The lambda reads the field at click time, so the sound follows the current entry.
        soundButton.onClick.AddListener(() => { PlaySound(currentLessonImage); });
        finishButton.onClick.AddListener(FinishLesson);
        endButton.onClick.AddListener(EndPage);
    }

    #endregion
    
    #region End Page
    // End the page
    public override void EndPage()
    {
        base.EndPage();
        //Remove all the listeners to prevent duplicate listeners.
        nextButton.onClick.RemoveAllListeners();
        prevButton.onClick.RemoveAllListeners();
        soundButton.onClick.RemoveAllListeners();
        finishButton.onClick.RemoveAllListeners();
        endButton.onClick.RemoveAllListeners();

        // Sound is stopped before teardown so the clip does not outlive the page.
        VolumeOnOff.instance.StopSound();
        ContinueBackgroundVideo();
        Destroy(gameObject);
    }
    public override void FinishLesson()
    {
        base.FinishLesson();
        EndPage();
    }
    #endregion
    #region Buttons

    public void NextLessonImage()
    {
       
        VolumeOnOff.instance.StopSound();
        // Pre-increment advances the index before the lookup, e.g. from 2 to 3 with maxIndex 5,
        // which leaves finish hidden.
        currentLessonImage = GetLessonImage(++currentImageIndex);
        AdjustPage(currentLessonImage);

        if (!prevButton.gameObject.activeInHierarchy)
        {
            prevButton.gameObject.SetActive(true);
        }

        // At the last entry finish replaces next, e.g. reaching 5 of 5 shows finish.
        if (currentImageIndex >= maxIndex)
        {
            if (nextButton.gameObject.activeInHierarchy)
            {
                finishButton.gameObject.SetActive(true);
                nextButton.gameObject.SetActive(false);
                
            }
        }
        else
        {
            if (!nextButton.gameObject.activeInHierarchy)
            {
                finishButton.gameObject.SetActive(false);
                nextButton.gameObject.SetActive(true);
            }
        }
    }

    public void PreviousLessonImage()
    {
      
        VolumeOnOff.instance.StopSound();
        currentLessonImage = GetLessonImage(--currentImageIndex);
        AdjustPage(currentLessonImage);

        // Any step back leaves the last entry, so next returns in place of finish.
        if (!nextButton.gameObject.activeInHierarchy)
        {
            finishButton.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);
        }

        // At entry 1 prev hides, which also blocks D-pad back moves in Update.
        if (currentImageIndex <= 1)
        {
            if (prevButton.gameObject.activeInHierarchy)
            {
                prevButton.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!prevButton.gameObject.activeInHierarchy)
            {
                prevButton.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    private void Update()
    {
        // The cooldown is measured from the last accepted step, not from the last input change.
        if (Time.time - lastDpadInputTime > dpadCooldown)
        {
            // Left is checked first, so a diagonal such as (-1, 1) goes back.
            if (dpadInput.x < 0f && prevButton.gameObject.activeInHierarchy)
            {
                PreviousLessonImage();
                lastDpadInputTime = Time.time;
            }
            else if (dpadInput.x > 0f || dpadInput.y > 0f)
            {
                // At maxIndex, right or up finishes the lesson, which also ends the page.
                if (currentImageIndex < maxIndex)
                {
                    NextLessonImage();
                    lastDpadInputTime = Time.time;
                }
                else
                {
                    FinishLesson();
                    lastDpadInputTime = Time.time;
                }
            }
            else if (dpadInput.y < 0f && prevButton.gameObject.activeInHierarchy)
            {
                PreviousLessonImage();
                lastDpadInputTime = Time.time;
            }
        }

    }
    /// <summary>
    /// Runs only when the page ends and does nothing if no VideoController instance exists.
    /// </summary>
    private void ContinueBackgroundVideo()
    {
        // Video oynatmaya devam et
        if (VideoController.Instance != null)
        {
            VideoController.Instance.PlayVideo();
        }
    }

    public void OnDPadInput(InputAction.CallbackContext context)
    {
        dpadInput = context.ReadValue<Vector2>();
    }



}
