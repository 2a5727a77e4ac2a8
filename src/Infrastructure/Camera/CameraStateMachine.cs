/*
 * Adds the per-frame entry points and the camera accessor to the generated camera state machine.
 * The attribute names the context and mode types that go with this machine.
 */
using Code.Game.Gameplay.Player.Factory;
using Code.Infrastructure.Camera.CameraStates;
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Code.Infrastructure.StateMachine;
using Code.OfficeGame.Player;
using Cysharp.Threading.Tasks;
using Reflex.Attributes;
using TinyGoose.Tremble;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Code.Infrastructure.Camera
{
    [Generators.StateMachine(typeof(CameraStateMachineContext), typeof(CameraMode))]
    public partial class CameraStateMachine : AbstractStateMachine<CameraMode, CameraStateMachineContext>
    {
        /// <summary>
        /// This is null until someone assigns cameraLoadedData on the context, for example with the
        /// data that CameraFactory returns.
        /// </summary>
        public UnityEngine.Camera Camera => StateMachineContext.cameraLoadedData.Camera;

        /// <summary>
        /// The cast requires every registered state to derive from BaseCameraState; if one does
        /// not, an InvalidCastException is thrown on the first frame.
        /// </summary>
        public void Update()
        { 
            ((BaseCameraState)CurrentBaseState).Update();
        }

        public void LateUpdate()
        {
            ((BaseCameraState)CurrentBaseState).LateUpdate();
        }
    }
}
