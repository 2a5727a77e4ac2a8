/*
 * Loads and unloads audio clips per partition; ReferenceDictionary maps each partition to its
 * references keyed by integer.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.Audio
{
    public interface IAudioFactory
    {
        void UnloadAudioClips(AudioPartition groupPartition);
        UniTask LoadAudioClips(AudioPartition groupPartition);

        Dictionary<AudioPartition, Dictionary<int, AudioReference>> ReferenceDictionary { get; }
    }
}
