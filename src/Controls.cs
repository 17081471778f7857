using UnityEngine.InputSystem;

// The game's input actions, as Unity generates them from the Controls input actions asset: the Player
// map with Move (a 1D axis on a/d and the arrow keys) and Jump (space).
public class Controls
{
    public PlayerActions Player { get; } = new PlayerActions();

    public void Enable()
    {
        Player.Move.Enable();
        Player.Jump.Enable();
    }

    public void Disable()
    {
        Player.Move.Disable();
        Player.Jump.Disable();
    }

    public class PlayerActions
    {
        public InputAction Move { get; } = new InputAction("Move", InputActionType.Value);
        public InputAction Jump { get; } = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");

        public PlayerActions()
        {
            Move.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/a").With("Positive", "<Keyboard>/d");
            Move.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/leftArrow").With("Positive", "<Keyboard>/rightArrow");
        }
    }
}
