/* Stand-in for KinematicCharacterController.KinematicCharacterMotor (KCC): moves its object by the
   controller's rotation and velocity each frame, with no collision solving. */
using UnityEngine;

namespace KinematicCharacterController
{
    public class KinematicCharacterMotor : MonoBehaviour
    {
        public ICharacterController CharacterController;
        private Vector3 _velocity;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;
        }

        private void LateUpdate()
        {
            if (CharacterController == null)
                return;
            float deltaTime = Time.deltaTime;
            Quaternion rotation = transform.rotation;
            CharacterController.UpdateRotation(ref rotation, deltaTime);
            CharacterController.UpdateVelocity(ref _velocity, deltaTime);
            transform.rotation = rotation;
            transform.position += _velocity * deltaTime;
        }
    }
}
