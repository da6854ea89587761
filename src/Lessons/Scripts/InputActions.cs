using UnityEngine.InputSystem;

// The class Unity generates from the project's input actions: a UI map with a Vector2 DPad
// value action, which reports a press as performed and the release as canceled.
public class InputActions
{
    public UIActions UI { get; } = new UIActions();

    public void Enable()
    {
        // Enable and Disable only touch DPad, the map's one action.
        UI.DPad.Enable();
    }

    public void Disable()
    {
        UI.DPad.Disable();
    }

    public class UIActions
    {
        public InputAction DPad { get; } = new InputAction("DPad");
    }
}
