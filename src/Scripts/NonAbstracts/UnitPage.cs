/// <summary>
/// Return on a unit page: after a one-second click lock, only the top of MovementManager.pageList
/// leaves; it slides to the entry point, is dropped, and the page beneath returns to mid.
/// </summary>
public class UnitPage : BasePage
{
    public override void OnReturnButtonClicked()
    {
        MovementManager movementManager = MovementManager.Instance;

        movementManager.DisableButtonsTemporarily(1f);

        if (movementManager.pageList[movementManager.pageList.Count - 1] != this)
        {
            return;
        }

        movementManager.MoveToEntryPoint(transform);
        movementManager.pageList.Remove(this);
        movementManager.MoveToMidPoint(movementManager.pageList[movementManager.pageList.Count - 1].transform);
    }
}
