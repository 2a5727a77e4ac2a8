/*
 * The constructor fills the camera state machine's state table. Each state is built with the
 * shared context and registered under the CameraMode that it reports through MyState.
 */
using Code.Game.Gameplay.Player;
using Code.Infrastructure.Camera.CameraStates;
using Code.Infrastructure.StateMachine;
using Code.OfficeGame.Player;

namespace Code.Infrastructure.Camera
{
    public partial class CameraStateMachine : AbstractStateMachine<CameraMode, CameraStateMachineContext>
    {
        public CameraStateMachine(CameraStateMachineContext context) : base(context)
        {
            // The key comes from each state's own MyState, so adding a state means adding one more
            // pair of lines like these.
            var stateNoneCameraState = new NoneCameraState(StateMachineContext);
            States.Add(stateNoneCameraState.MyState, stateNoneCameraState);

            var stateLocationTransitionState = new LocationTransitionState(StateMachineContext);
            States.Add(stateLocationTransitionState.MyState, stateLocationTransitionState);

            var stateOpenMovementCameraState = new OpenMovementCameraState(StateMachineContext);
            States.Add(stateOpenMovementCameraState.MyState, stateOpenMovementCameraState);
        }
    }
}
