/*
 * A unit's list button: a click runs the base handling, then opens the unit's lessons through its
 * UnitListing.
 */
using TMPro;

public class UnitButton : BaseButton
{
    public TextMeshProUGUI unitTextArea;

    public void SetUnitTextArea(string text)
    {
        unitTextArea.SetText(text);
    }

    public async override void OnButtonClick()
    {
        base.OnButtonClick();

        await GetComponent<UnitListing>().OnUnitButtonClicked();
    }
}
