/*
 * Camera state that follows a target transform at a fixed offset and keeps the camera inside
 * trigger colliders on the "CameraZone" layer. SetTarget snaps the camera to the offset position
 * with a fixed pitch. Until SetTarget is called, LateUpdate does nothing. Each LateUpdate smooths
 * toward the target, checks for zone colliders around the camera's current position, and then
 * either moves to the smoothed point or clamps to the nearest point on one of the nearby zones.
 */
using Code.Infrastructure.Camera;
using Code.Infrastructure.Camera.CameraStates;
using Code.Infrastructure.Generators;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
[State(typeof(CameraMode), typeof(CameraStateMachineContext),
        shouldInheritGenerateMethods: false, ManualInherit = true)]
    public class OpenMovementCameraState : BaseCameraState
    {
        public override CameraMode MyState => CameraMode.OpenMovement;

        /// <summary>
        /// The camera sits 4.3 units above the target and 6 units behind it along world z,
        /// regardless of the target's rotation.
        /// </summary>
        private Vector3 _offset = new Vector3(0, 4.3f, -6f);
        /// <summary>
        /// A pitch of 30 degrees about x tilts the camera down toward the target; the rotation is
        /// only set in SetTarget and is never changed each frame.
        /// </summary>
        private Vector3 _rotationOffset = new Vector3(30f, 0f, 0f);
        private float _smoothTime = 0.15f;
        private int _cameraZoneMask = LayerMask.GetMask("CameraZone");
        private const float ZoneSearchRadius = 0.5f;
        /// <summary>
        /// This buffer is static and shared by every instance. It holds 8 colliders, so when more
        /// than 8 zones overlap, only the first 8 reported are considered.
        /// </summary>
        private static readonly Collider[] _zoneBuffer = new Collider[8];
        private Transform _target;
        /// <summary>
        /// SmoothDamp's velocity state must persist between frames, or the smoothing restarts from
        /// zero each frame.
        /// </summary>
        private Vector3 _velocity;

        public OpenMovementCameraState(CameraStateMachineContext context) : base(context)
        {
        }

        public void SetTarget(Transform target)
        {
            _target = target;
            
            // Snapping here avoids a long smoothed glide from wherever the camera happened to be
            // before the target was assigned.
            Context.cameraLoadedData.Camera.transform.position = _target.position + _offset;
            Context.cameraLoadedData.Camera.transform.rotation =
                Quaternion.Euler(_rotationOffset);
        }

        public override UniTask EnterState()
        {
            return UniTask.CompletedTask;
        }

        public override UniTask ExitState()
        {
            return UniTask.CompletedTask;
        }

        public override void Update()
        {
        }

        public override void LateUpdate()
        {
            if (_target is null) return;
            
            var tr = Context.cameraLoadedData.Camera.transform;
            var rawDesiredPosition = _target.position + _offset;
            var desiredPosition = Vector3.SmoothDamp(
                tr.position,
                rawDesiredPosition,
                ref _velocity,
                _smoothTime
            );
            
            // Zones are searched around the camera's current position, not the desired one, with
            // triggers included because zones are matched by layer and may be trigger colliders.
            int count = Physics.OverlapSphereNonAlloc(
                tr.position,
                ZoneSearchRadius,
                _zoneBuffer,
                _cameraZoneMask,
                QueryTriggerInteraction.Collide);

            // When the camera is near no zone, it moves only if the smoothed point lies inside a
            // zone; otherwise it stays where it is this frame.
            if (count == 0)
            {
                if (Physics.CheckSphere(desiredPosition, 0.01f,
                        _cameraZoneMask, QueryTriggerInteraction.Collide))
                {
                    tr.position = desiredPosition;
                }

                return;
            }
            
            var nearest = tr.position;
            float bestSqrDist = float.MaxValue;

            // Collider.ClosestPoint returns the point itself when it is inside the collider. If
            // the desired point is inside any nearby zone, its distance is 0 and the camera goes
            // exactly there.
            for (int i = 0; i < count; i++)
            {
                var candidate = _zoneBuffer[i].ClosestPoint(desiredPosition);
                var sqrDist = (candidate - desiredPosition).sqrMagnitude;

                if (sqrDist < bestSqrDist)
                {
                    bestSqrDist = sqrDist;
                    nearest = candidate;
                }
            }

            // Because count is at least 1 here, the loop always replaces the starting value with a
            // point on some zone.
            tr.position = nearest;
        }
    }
}
