/*
 * Plays audio clips once or repeatedly, at a position or following a transform, and changes mixer
 * parameters and group volumes over time.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    /// <summary>
    /// Clips are addressed by a partition together with an integer id.
    /// </summary>
    public interface IAudioService
    {
        void SetAudioListener(AudioListener listener);

        /// <summary>
        /// The UniTaskVoid methods are fire-and-forget: callers cannot await them, so their
        /// completion and errors are not reported back. Position defaults to Vector3.zero, and
        /// audioSource defaults to null.
        /// </summary>
        UniTaskVoid PlayOneShot(AudioPartition groupPartition, int id, AudioGroupType audioGroupType,
            Vector3 position = default, AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, bool isLOD = false);

        /// <summary>
        /// Same as the overload above, but takes a parent Transform instead of a fixed position.
        /// </summary>
        UniTaskVoid PlayOneShot(AudioPartition groupPartition, int id, AudioGroupType audioGroupType,
            Transform parent, AudioSourceType sourceType = AudioSourceType.NoBlend, AudioSource audioSource = null);

        void CancelMusic(AudioPartition groupPartition, int id);
        void ReleaseCancellationSource(AudioPartition groupPartition, int id);

        /// <summary>
        /// Takes an optional CancellationTokenSource from the caller. CancelMusic and
        /// ReleaseCancellationSource use the same partition and id pair.
        /// </summary>
        UniTaskVoid PlayRepeatedly(AudioPartition groupPartition, int id, AudioGroupType audioGroupType,
            Vector3 position = default, AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, CancellationTokenSource cancellationTokenSource = null);

        UniTaskVoid PlayRepeatedly(AudioPartition groupPartition, int id, AudioGroupType audioGroupType,
            Transform parent, AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, CancellationTokenSource cancellationTokenSource = null);

        AudioClip GetSingleClip(AudioPartition groupPartition, int id);
        AudioClip GetLODClip(AudioPartition groupPartition, int id, AudioLODLevel lodLevel);
        bool CheckClip(AudioPartition groupPartition, int id);

        /// <summary>
        /// Unlike the play methods, this returns an awaitable UniTask. It takes an optional
        /// callback and an optional CancellationTokenSource.
        /// </summary>
        UniTask ApplyParameter(string effectName, float value, float time, Action callback = null,
            CancellationTokenSource cts = null);

        UniTask ChangeGroupVolume(AudioGroupType groupType, float value, float time, Action callback = null,
            CancellationTokenSource cts = null);
    }
}
