/*
 * Tracks which map area the player is in from trigger contacts and plays a camera move when the
 * player crosses between areas. On entering a segment trigger it remembers the new segment. If a
 * previous segment was known, it looks in the new segment for the transition point that names the
 * previous area. When one is found, the camera switches to the transition state aimed at that
 * point and then back to open movement.
 */
using System;
using System.Linq;
using Code.Infrastructure.Camera;
using Code.OfficeGame.Player;
using Cysharp.Threading.Tasks;
using Reflex.Attributes;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    public class PlayerLocationChecker : MonoBehaviour
    {
        [Inject] private CameraStateMachine _cameraStateMachine;
        
        private LocationSegment _currentSegment;
        
        private async void OnTriggerEnter(Collider other)
        {
            try
            {
                if (!other.TryGetComponent(out LocationSegmentTrigger segmentTrigger))
                    return;

                Debug.Log($"Entered {segmentTrigger.segment?.locationID}");

                LocationSegment previousSegment = _currentSegment;
                _currentSegment = segmentTrigger.segment;

                if (previousSegment == null || segmentTrigger.segment == null)
                    return;

                // Example: going from TestMiniOffice (1) into TestOffice picks TestOffice's point
                // whose locationID is 1. More than one match throws, and the catch below logs it.
                LocationTransitionPoint transitionPoint =
                    segmentTrigger.segment.transitionPoints.SingleOrDefault(x => x.locationID == previousSegment.locationID);

                if (transitionPoint == null)
                    return;
                
                _cameraStateMachine.SwitchState(CameraMode.LocationTransition).Forget();
                LocationTransitionState transitionState = (LocationTransitionState)_cameraStateMachine.CurrentBaseState;
                transitionState.SetTarget(transitionPoint.transform);

                await _cameraStateMachine.SwitchState(CameraMode.OpenMovement);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (!other.TryGetComponent(out LocationSegmentTrigger segmentTrigger))
                return;
            
            Debug.Log($"Exited {segmentTrigger.segment?.locationID}");
            if (_currentSegment == null)
                _currentSegment = segmentTrigger.segment;
        }
    }
}
