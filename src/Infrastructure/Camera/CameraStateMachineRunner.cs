/*
 * A MonoBehaviour that passes Unity's Update and LateUpdate calls on to a camera state machine.
 * CameraFactory adds it to the camera object.
 */
using Code.Infrastructure;
using Cysharp.Threading.Tasks;
using R3;
using Reflex.Attributes;
using UnityEngine;

namespace Code.Infrastructure.Camera
{
    public class CameraStateMachineRunner : MonoBehaviour
    {
        private CameraStateMachine _cameraStateMachine;

        /// <summary>
        /// Call this right after AddComponent, before the first frame; with no machine set, Update
        /// throws every frame.
        /// </summary>
        public void SetStateMachine(CameraStateMachine cameraStateMachine)
        {
            _cameraStateMachine = cameraStateMachine;
        }
        
        private void Update()
        {
            _cameraStateMachine.Update();
        }

        private void LateUpdate()
        {
            _cameraStateMachine.LateUpdate();
        }
    }
}
