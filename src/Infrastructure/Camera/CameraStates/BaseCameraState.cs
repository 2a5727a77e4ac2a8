/*
 * The base class for camera states. It adds per-frame Update and LateUpdate hooks, which
 * CameraStateMachine forwards to the current state.
 */
using Code.Infrastructure.StateMachine;

namespace Code.Infrastructure.Camera.CameraStates
{
    public abstract class BaseCameraState : BaseState<CameraMode, CameraStateMachineContext>
    {
        protected BaseCameraState(CameraStateMachineContext context) : base(context) { }

        public abstract void Update();
        public abstract void LateUpdate();
    }
}
