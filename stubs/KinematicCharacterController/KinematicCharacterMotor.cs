/* Stand-in for KinematicCharacterController.KinematicCharacterMotor (KCC): moves its object by the
   controller's rotation and velocity each frame, axis by axis, dropping the part of a move that would
   newly overlap a solid collider; no slopes, steps or ground handling. */
using System.Linq;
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
            Vector3 move = _velocity * deltaTime;
            Move(new Vector3(move.x, 0f, 0f));
            Move(new Vector3(0f, move.y, 0f));
            Move(new Vector3(0f, 0f, move.z));
        }

        private void Move(Vector3 step)
        {
            Vector3 start = transform.position;
            Collider own = GetComponent<Collider>();
            var before = own == null ? null : Physics.SolidsOverlapping(own);
            transform.position = start + step;
            if (own != null && Physics.SolidsOverlapping(own).Except(before).Any())
                transform.position = start;
        }
    }
}
