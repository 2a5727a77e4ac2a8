/*
 * Character controller of the player's motor: moves along the input axes, world-relative, at up
 * to the maximum speed.
 */
using KinematicCharacterController;
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
    public class PlayerMovementController : MonoBehaviour, ICharacterController
    {
        [SerializeField] private KinematicCharacterMotor motor;
        [SerializeField] private float maxSpeed = 5f;
        private Vector3 _moveInput;

        private void Awake()
        {
            // The controller registers itself so that the motor calls UpdateRotation and
            // UpdateVelocity on it every frame.
            motor.CharacterController = this;
        }

        public void SetInputs(ref PlayerCharacterInputs inputs)
        {
            // Only input longer than 1 is shortened. For example, (1, 0, 1) has length about 1.414
            // and becomes about (0.707, 0, 0.707), while (0.5, 0, 0) stays as it is. Vertical
            // input is always 0.
            _moveInput = Vector3.ClampMagnitude(new Vector3(inputs.MoveAxisRight, 0f, inputs.MoveAxisForward), 1f);
        }

        /// <summary>
        /// Left empty, so the motor's current rotation is kept.
        /// </summary>
        public void UpdateRotation(ref Quaternion currentRotation, float deltaTime)
        {
        }

        public void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime)
        {
            // Velocity is replaced outright on every call, with no acceleration. With the default
            // maxSpeed, full input gives 5 units per second.
            currentVelocity = _moveInput * maxSpeed;
        }
    }
}
