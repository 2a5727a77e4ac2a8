/*
 * Copies the target's position and rotation every frame, so a pooled audio source moves with its
 * attached transform.
 */
using System;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    public class AudioSourceFollower : MonoBehaviour
    {
        [NonSerialized]
        public Transform FollowTarget;

        private void Update()
        {
            if(FollowTarget)
                transform.SetPositionAndRotation(FollowTarget.position, FollowTarget.rotation);
        }
    }
}
