/*
 * Lesson list button with a cooldown. A click plays the sound, pauses any background video and
 * opens the lesson through the LessonListing on the same object. Further clicks are then ignored
 * until the lesson has loaded and cooldownDuration more seconds have passed.
 */
using System.Threading.Tasks;
using UnityEngine;

public class LessonButton : BaseButton
{
    public float cooldownDuration = 1f; // Cooldown duration in seconds
    private bool isOnCooldown = false;

    public async override void OnButtonClick()
    {
        if (isOnCooldown)
        {
            Debug.Log("Button is on cooldown.");
            return;
        }

        isOnCooldown = true;

        base.OnButtonClick();
        PauseBackgroundVideo();

        await OnLessonClicked();

        // Start cooldown
        await Task.Delay((int)(cooldownDuration * 1000));
        // Cleared only after both the lesson load and the delay finish; a cooldownDuration of 1.5
        // gives a 1500 ms delay, and the int cast drops any fraction of a millisecond.
        isOnCooldown = false;
    }

    private async Task OnLessonClicked()
    {
        LessonListing listingScript = GetComponent<LessonListing>();
        
        if (listingScript != null)
        {
            await listingScript.OnLessonButtonClicked();
        }
    }

    private void PauseBackgroundVideo()
    {
        if (VideoController.Instance != null)
        {
            VideoController.Instance.PauseVideo();
        }
    }
}
