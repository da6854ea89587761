using UnityEngine.InputSystem;

// The class Unity generates from the project's input actions: a UI map with a pass-through
// Vector2 DPad action, which reports every change, (0,0) on release included.
public class InputActions
{
    public UIActions UI { get; } = new UIActions();

    public void Enable()
    {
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
