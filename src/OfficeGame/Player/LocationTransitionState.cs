/*
 * Camera state that moves the camera to an area's transition point. The move runs in LateUpdate;
 * leaving the state waits until it has ended.
 */
using Code.Infrastructure.Camera;
using Code.Infrastructure.Camera.CameraStates;
using Code.Infrastructure.Generators;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Code.OfficeGame.Player
{
    [State(typeof(CameraMode), typeof(CameraStateMachineContext), ManualInherit = true)]
    public class LocationTransitionState : BaseCameraState
    {
        /// <summary>
        /// Speed is in world units per second. At 60 frames per second, each frame moves the camera
        /// about 0.167 units, so a 5-unit move takes 30 frames.
        /// </summary>
        private const float Speed = 10f;
        private Transform _target;

        public LocationTransitionState(CameraStateMachineContext context) : base(context)
        {
        }

        public override CameraMode MyState => CameraMode.LocationTransition;

        /// <summary>
        /// Setting a new target while a move is running sends the camera on toward the new one.
        /// </summary>
        public void SetTarget(Transform target)
        {
            _target = target;
        }

        /// <summary>
        /// Exiting completes only once no target is left. That happens at once if no target was
        /// ever set, and also after a target object is destroyed, since Unity compares destroyed
        /// objects equal to null.
        /// </summary>
        public override UniTask ExitState()
        {
            return UniTask.WaitUntil(() => _target == null);
        }

        public override void Update()
        {
        }

        /// <summary>
        /// The move runs in LateUpdate, after the frame's Update calls have moved things.
        /// </summary>
        public override void LateUpdate()
        {
            if (_target == null) return;

            var tr = Context.cameraLoadedData.Camera.transform;
            tr.position = Vector3.MoveTowards(tr.position, _target.position, Speed * Time.deltaTime);

            // MoveTowards lands exactly on the target once the remaining distance is no more than
            // one step, so this test is reached. Unity's Vector3 equality also accepts tiny
            // differences.
            if (tr.position == _target.position)
                _target = null;
        }
    }
}
