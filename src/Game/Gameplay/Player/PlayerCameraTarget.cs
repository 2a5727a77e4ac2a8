/*
 * On injection, this object's transform becomes the follow target of the camera state machine's
 * current state. That state must already be an OpenMovementCameraState, or the cast throws.
 */
using Code.Infrastructure.Camera;
using Reflex.Attributes;
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
    public class PlayerCameraTarget : MonoBehaviour
    {
        [Inject]
        private void Construct(CameraStateMachine cameraStateMachine)
        {
            OpenMovementCameraState openMovementCameraState = (OpenMovementCameraState)cameraStateMachine.CurrentBaseState;
            openMovementCameraState.SetTarget(transform);
        }
    }
}
