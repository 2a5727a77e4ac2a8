/*
 * Turns movement events from the injected input service into a cached 2D vector and pushes it to
 * the movement controller every frame as forward and right axes. Construct binds the performed and
 * cancelled callbacks on the Gameplay map's Movement action, and OnDestroy unbinds the same two
 * handlers.
 */
using Code.Game.Gameplay.Player;
using Code.Infrastructure.Input;
using Reflex.Attributes;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Game.Cleaning.Player
{
    public class PlayerControlsProvider : MonoBehaviour
    {   
        [SerializeField] private PlayerMovementController playerMovementController;
        
        private IInputService _inputService;
        private Vector2 _movementInput;

        [Inject]
        private void Construct(IInputService inputService)
        {
            _inputService = inputService;
            _inputService.BindActionPerformed(InputActionMapsNames.Gameplay, ActionMapActionNames.Movement, MovementPerformed);
            // Cancel resets the cached vector to zero, so releasing the controls stops the
            // character instead of leaving the last direction in place.
            _inputService.BindActionCancelled(InputActionMapsNames.Gameplay, ActionMapActionNames.Movement, MovementCancelled);
        }

        private void MovementCancelled(InputAction.CallbackContext obj)
        {
            _movementInput = Vector2.zero;
        }

        private void MovementPerformed(InputAction.CallbackContext obj)
        {
            _movementInput = obj.ReadValue<Vector2>();
        }

        /// <summary>
        /// Inputs are sent every frame, even when nothing has changed; a fresh struct is built each
        /// time and passed by ref.
        /// </summary>
        private void Update()
        {
            PlayerCharacterInputs playerCharacterInputs = new PlayerCharacterInputs();
            // The vector's y becomes forward and its x becomes right, so a stick read of (0.5, 1)
            // gives MoveAxisForward 1 and MoveAxisRight 0.5.
            playerCharacterInputs.MoveAxisForward = _movementInput.y;
            playerCharacterInputs.MoveAxisRight = _movementInput.x;
            
            playerMovementController.SetInputs(ref playerCharacterInputs);
        }

        private void OnDestroy()
        {
            // Unbinding passes the same methods on the same instance, and C# delegates built from
            // an equal method and target compare equal.
            _inputService.UnbindActionPerformed(InputActionMapsNames.Gameplay, ActionMapActionNames.Movement, MovementPerformed);
            _inputService.UnbindActionCancelled(InputActionMapsNames.Gameplay, ActionMapActionNames.Movement, MovementCancelled);
        }
    }
}
