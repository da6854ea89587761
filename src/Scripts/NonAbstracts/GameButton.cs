/*
 * Plays the click sound, then waits for a GameListing on the same GameObject to open the game
 * page; if there is no GameListing, the click only plays the sound.
 */
using System.Threading.Tasks;

public class GameButton : BaseButton
{
    public async override void OnButtonClick()
    {
        base.OnButtonClick();
        
        await OnGameButtonClicked();
    }

    private async Task OnGameButtonClicked()
    {
        GameListing listingScript = GetComponent<GameListing>();
        
        if (listingScript != null)
        {
            await listingScript.OnGameButtonClicked();
        }
    }
}
