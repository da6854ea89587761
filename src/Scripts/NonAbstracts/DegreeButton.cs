/// <summary>
/// Plays the click sound, then hands the click to the DegreeListing on the same GameObject, which
/// builds the unit page.
/// </summary>
public class DegreeButton : BaseButton
{
    public async override void OnButtonClick()
    {
        base.OnButtonClick();

        await GetComponent<DegreeListing>().OnDegreeButtonClicked();
    }
}
