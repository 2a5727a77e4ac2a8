/*
 * The idle camera state for CameraMode.None. It does no work in either per-frame hook.
 */
using Code.Infrastructure.Generators;
using Code.Infrastructure.StateMachine;


namespace Code.Infrastructure.Camera.CameraStates
{
    /// <summary>
    /// ManualInherit is true here, and the class derives from BaseCameraState itself.
    /// </summary>
    [State(typeof(CameraMode), typeof(CameraStateMachineContext),ManualInherit = true)]
    public class NoneCameraState : BaseCameraState
    {
        public NoneCameraState(CameraStateMachineContext context) : base(context) { }

        public override CameraMode MyState => CameraMode.None;

        public override void Update()
        {
        }

        public override void LateUpdate()
        {
        }
    }
}
