/*
 * Plays addressable audio clips through pooled AudioSources routed into named mixer groups, and
 * tweens mixer parameters. LoadMixerAsset must run before any playback or volume call, because it
 * fills the group lookup those paths index. Clip lookups read the factory's ReferenceDictionary,
 * so the factory must have loaded the configs and clips first. One-shot calls take a source from
 * the pool, play, wait until playback stops and return the source; repeating calls restart the
 * same source until a token source, stored per partition and id pair, is cancelled. LOD clips are
 * chosen by distance from the listener given to SetAudioListener.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using LitMotion;
using LitMotion.Adapters;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Audio;

namespace Code.Infrastructure.Audio
{
    public class AudioService : IAudioService, IAudioServiceInitializer
    {
        private IAudioFactory _audioFactory;
        private IAudioSourcePool _pool;
        private AudioMixer _mixer;
        private AudioListener _listener;
        /// <summary>
        /// Filled once by InitializeMixer; every play and volume call indexes it, so LoadMixerAsset
        /// must finish first.
        /// </summary>
        private Dictionary<AudioGroupType, AudioMixerGroup> _audioMixerGroups = new Dictionary<AudioGroupType, AudioMixerGroup>();
        /// <summary>
        /// Holds one token source per partition and id pair. Starting a second repeating playback
        /// of the same pair overwrites the entry, so CancelMusic reaches only the latest.
        /// </summary>
        private Dictionary<AudioPartitionIdPair, CancellationTokenSource> _cancellationTokenSources = new Dictionary<AudioPartitionIdPair, CancellationTokenSource>();
        private AssetReference _mixerConfig;
        /// <summary>
        /// The token source of the fade currently driving each group's volume, cancelled when a new
        /// volume change for that group starts.
        /// </summary>
        private Dictionary<AudioGroupType, CancellationTokenSource> _volumeCancellationSources = new Dictionary<AudioGroupType, CancellationTokenSource>();

        public AudioService(
            IAudioFactory audioFactory, 
            IAudioSourcePool pool, 
            IConfigLocator configLocator)
        {
            _audioFactory = audioFactory;
            _pool = pool;
            _mixerConfig = configLocator.TryGetConfigAssetReference<AudioMixerSettings>();

        }

        /// <summary>
        /// Disables the previously set listener before enabling the new one, so of the listeners
        /// passed here only the latest stays enabled. GetLODLevelOnPosition measures distance from
        /// it.
        /// </summary>
        public void SetAudioListener(AudioListener listener)
        {
            if (_listener)
                _listener.enabled = false;
            
            _listener = listener;
            _listener.enabled = true;
        }

        /// <summary>
        /// FindMatchingGroups returns every group matching the name and the first is taken, so the
        /// mixer must contain groups with these four names. Dictionary.Add throws if this runs
        /// twice.
        /// </summary>
        private void InitializeMixer()
        {
            _audioMixerGroups.Add(AudioGroupType.Master, _mixer.FindMatchingGroups("Master")[0]);
            _audioMixerGroups.Add(AudioGroupType.SFX, _mixer.FindMatchingGroups("SFX")[0]);
            _audioMixerGroups.Add(AudioGroupType.Music, _mixer.FindMatchingGroups("Music")[0]);
            _audioMixerGroups.Add(AudioGroupType.UIFX, _mixer.FindMatchingGroups("UIFX")[0]);
        }

        /// <summary>
        /// The settings asset is found through the config locator reference taken in the
        /// constructor.
        /// </summary>
        public async UniTask LoadMixerAsset()
        {
            AudioMixerSettings settings = await Addressables.LoadAssetAsync<AudioMixerSettings>(_mixerConfig).ToUniTask();
            
            _mixer = settings.mixerAsset;
            InitializeMixer();
        }
        
        /// Plays audio clips at the given position using custom partition and custom id. Can use LOD. The method accounts for falloff range and linear rolloff
        // ReSharper disable Unity.PerformanceAnalysis
        public async UniTaskVoid PlayOneShot(AudioPartition groupPartition,
            int id,
            AudioGroupType audioGroupType,
            Vector3 position = default,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null,
            bool isLOD = false)
        {
            // An unknown partition or id makes the call return without touching the pool.
            if (!CheckClip(groupPartition, id))
                return;
            
            // A caller-supplied source is used as given, yet it is still handed back to the pool
            // when playback ends.
            if(!audioSource)
                audioSource = _pool.GetSource(sourceType);
  
            audioSource.transform.position = position;
            audioSource.outputAudioMixerGroup = _audioMixerGroups[audioGroupType];
           
            // isLOD matters only for Blend and Follow sources, while NoBlend always plays the
            // single or random clip. An id configured with LOD clips therefore cannot use NoBlend,
            // because the cast in GetSingleClip would throw.
            if(sourceType == AudioSourceType.NoBlend)
                audioSource.PlayOneShot(GetSingleClip(groupPartition, id));
            // With LOD
            if(sourceType == AudioSourceType.Blend || sourceType == AudioSourceType.Follow)
                audioSource.PlayOneShot(isLOD ? 
                    GetLODClip(groupPartition, id, GetLODLevelOnPosition(position)) : 
                    GetSingleClip(groupPartition, id));
            
            // WaitUntilValueChanged ends when the selector differs from its first reading. Waiting
            // a frame first lets that reading be taken after playback starts, so the change
            // awaited is from playing to stopped.
            await UniTask.NextFrame();
            
            await UniTask.WaitUntilValueChanged(audioSource, _ => !audioSource.isPlaying);
            
            _pool.ReleaseSource(audioSource);
        }

        /// <summary>
        /// Variant that attaches the source to a transform through its AudioSourceFollower, so the
        /// source must carry that component. Blend and Follow always ask for the LOD clip, which
        /// falls back to the single clip for ids without LOD.
        /// </summary>
        public async UniTaskVoid PlayOneShot(AudioPartition groupPartition,
            int id,
            AudioGroupType audioGroupType,
            Transform parent, 
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null)
        {
            if (!CheckClip(groupPartition, id))
                return;
            
            if(!audioSource)
                audioSource = _pool.GetSource(sourceType);
            
            // The follower moves the source to the parent every frame, but the LOD level below is
            // measured only once, from the parent's position at call time.
            audioSource.GetComponent<AudioSourceFollower>().FollowTarget = parent;
            
            audioSource.outputAudioMixerGroup = _audioMixerGroups[audioGroupType];
            
            if(sourceType == AudioSourceType.NoBlend)
                audioSource.PlayOneShot(GetSingleClip(groupPartition, id));
            // With LOD
            if(sourceType == AudioSourceType.Blend || sourceType == AudioSourceType.Follow)
                audioSource.PlayOneShot(GetLODClip(groupPartition, id, GetLODLevelOnPosition(parent.position)));
            
            await UniTask.NextFrame();
            
            await UniTask.WaitUntilValueChanged(audioSource, _ => !audioSource.isPlaying);
            
            _pool.ReleaseSource(audioSource);
        }
        
        /// <summary>
        /// Cancelling makes the waiting PlayRepeatedly loop return its source to the pool; unknown
        /// pairs are ignored.
        /// </summary>
        public void CancelMusic(AudioPartition groupPartition, int id)
        {
            AudioPartitionIdPair key = new AudioPartitionIdPair(groupPartition, id);
            
            if (!_cancellationTokenSources.ContainsKey(key))
                return;

            _cancellationTokenSources[key].Cancel();
            _cancellationTokenSources[key].Dispose();
            
            _cancellationTokenSources.Remove(key);
        }

        /// <summary>
        /// Only drops the dictionary entry; the token source is neither cancelled nor disposed
        /// here.
        /// </summary>
        public void ReleaseCancellationSource(AudioPartition groupPartition, int id)
        {
            _cancellationTokenSources.Remove(new AudioPartitionIdPair(groupPartition, id));
        }
        
        /// <summary>
        /// Plays the clip, waits until it stops, then calls itself with the same source and token
        /// source. Playback repeats until that token source is cancelled, through CancelMusic or by
        /// the caller.
        /// </summary>
        public async UniTaskVoid PlayRepeatedly(AudioPartition groupPartition,
            int id,
            AudioGroupType audioGroupType,
            Vector3 position = default,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, 
            CancellationTokenSource cancellationTokenSource = null)
        {
            if (!CheckClip(groupPartition, id))
                return;
            
            // Only the first call of a loop creates and registers a token source; the recursive
            // calls pass it on.
            if (cancellationTokenSource is null)
            {
                cancellationTokenSource = new CancellationTokenSource();
                _cancellationTokenSources[new AudioPartitionIdPair(groupPartition, id)] = cancellationTokenSource;
            }

            if (!audioSource)
            {
                audioSource = _pool.GetSource(sourceType);
            }

            // The clip is chosen once, on the first pass, and reused on every repeat, so the LOD
            // level reflects the distance at the start. A pooled source that already has a
            // resource keeps it.
            if (!audioSource.resource)
            {
                if (sourceType == AudioSourceType.NoBlend)
                    audioSource.resource = GetSingleClip(groupPartition, id);
                // With LOD
                if (sourceType == AudioSourceType.Blend || sourceType == AudioSourceType.Follow)
                    audioSource.resource = GetLODClip(groupPartition, id, GetLODLevelOnPosition(position));
            }

            audioSource.outputAudioMixerGroup = _audioMixerGroups[audioGroupType];
            audioSource.Play();

            (bool isCanceled, _) = await UniTask.WaitUntilValueChanged(audioSource, _ => !audioSource.isPlaying,
                    cancellationToken: cancellationTokenSource.Token)
                .SuppressCancellationThrow();

            // On cancellation the token source is disposed, the source goes back to the pool and
            // the entry is removed.
            if (isCanceled)
            {
                cancellationTokenSource.Dispose();
                _pool.ReleaseSource(audioSource);
                ReleaseCancellationSource(groupPartition, id);
                return;
            }
            
            // Forget starts the next pass without awaiting it, so each pass runs as a separate
            // fire-and-forget task.
            PlayRepeatedly(groupPartition, id, audioGroupType, position, sourceType, audioSource, cancellationTokenSource).Forget();
        }
        
        /// <summary>
        /// Same loop for a source that follows a transform. The follower target is set only when
        /// the source comes from the pool, so a supplied source keeps its own target.
        /// </summary>
        public async UniTaskVoid PlayRepeatedly(AudioPartition groupPartition,
            int id,
            AudioGroupType audioGroupType,
            Transform parent,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, 
            CancellationTokenSource cancellationTokenSource = null)
        {
            if (!CheckClip(groupPartition, id))
                return;
            
            if (cancellationTokenSource is null)
            {
                cancellationTokenSource = new CancellationTokenSource();
                _cancellationTokenSources[new AudioPartitionIdPair(groupPartition, id)] = cancellationTokenSource;
            }
            
            if (!audioSource)
            {
                audioSource = _pool.GetSource(sourceType);
                audioSource.GetComponent<AudioSourceFollower>().FollowTarget = parent;
            }

            if (!audioSource.resource)
            {
                if (sourceType == AudioSourceType.NoBlend)
                    audioSource.resource = GetSingleClip(groupPartition, id);
                // With LOD
                if (sourceType == AudioSourceType.Blend || sourceType == AudioSourceType.Follow)
                    audioSource.resource = GetLODClip(groupPartition, id, GetLODLevelOnPosition(parent.position));
            }
            
            audioSource.outputAudioMixerGroup = _audioMixerGroups[audioGroupType];
            audioSource.Play();

            (bool isCanceled, _) = await UniTask.WaitUntilValueChanged(audioSource, _ => !audioSource.isPlaying,
                    cancellationToken: cancellationTokenSource.Token)
                .SuppressCancellationThrow();

            if (isCanceled)
            {
                cancellationTokenSource.Dispose();
                _pool.ReleaseSource(audioSource);
                ReleaseCancellationSource(groupPartition, id);
                return;
            }
            
            PlayRepeatedly(groupPartition, id, audioGroupType, parent, sourceType, audioSource, cancellationTokenSource).Forget();
        }
        
        /// <summary>
        /// Maps the distance from the current listener to a band: below 5 gives Interior, below 20
        /// Close, below 50 Distant, and anything else Far. For example, 12 units gives Close and
        /// exactly 5 also gives Close. SetAudioListener must have run first.
        /// </summary>
        private AudioLODLevel GetLODLevelOnPosition(Vector3 position)
        {
            float distance = Vector3.Distance(position, _listener.transform.position);
            
            if (distance < 5) 
                return AudioLODLevel.Interior;
            
            if (distance < 20) 
                return AudioLODLevel.Close;
            
            if (distance < 50) 
                return AudioLODLevel.Distant;
            
            return AudioLODLevel.Far; 
        }
        
        
        /// <summary>
        /// A single reference returns its clip, and any other reference is cast to the random type,
        /// so a LOD reference throws InvalidCastException here. The clip is null until the factory
        /// has loaded that partition.
        /// </summary>
        public AudioClip GetSingleClip(AudioPartition groupPartition, int id)
        {
            AudioReference reference = _audioFactory.ReferenceDictionary[groupPartition][id];
            
            AudioReferenceSingle referenceSingle = reference as AudioReferenceSingle;
            
            return referenceSingle != null
                ? referenceSingle.Clip
                : ((AudioReferenceRandom)reference).Clip;
        }

        public AudioClip GetLODClip(AudioPartition groupPartition, int id, AudioLODLevel lodLevel)
        {
            // References without LOD fall back to the single or random clip, so callers may ask
            // for LOD on any id.
            if (_audioFactory.ReferenceDictionary[groupPartition][id] is not AudioReferenceLODed lodReference)
                return GetSingleClip(groupPartition, id);

            switch (lodLevel)
            {
                case AudioLODLevel.Interior:
                    return lodReference.Interior;
                case AudioLODLevel.Close:
                    return lodReference.Close;
                case AudioLODLevel.Distant:
                    return lodReference.Distant;
                case AudioLODLevel.Far:
                    return lodReference.Far;
                // Reached only for a value outside the four defined levels.
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Checks both levels of the dictionary. It returns false when the factory's label was
        /// missing or the configs lack this pair.
        /// </summary>
        public bool CheckClip(AudioPartition groupPartition, int id)
        {
            return _audioFactory.ReferenceDictionary.ContainsKey(groupPartition) &&
                   _audioFactory.ReferenceDictionary[groupPartition].ContainsKey(id);
        }
        
        /// <summary>
        /// Sets an exposed mixer float either at once or by tweening it with LitMotion from its
        /// current value over time seconds.
        /// </summary>
        public async UniTask ApplyParameter(string effectName, float value, float time, Action callback = null, CancellationTokenSource cts = null)
        {
            _mixer.GetFloat(effectName, out float currentValue);
            
            // A zero duration sets the value immediately and skips the callback.
            if (time is 0)
            {
                _mixer.SetFloat(effectName, value);
                return;
            }
            
            // The two branches differ only in whether the tween is bound to the caller's token.
            if (cts is not null)
            {
                await LMotion.Create(currentValue, value, time)
                    .WithOnComplete(callback)
                    .WithOnCancel(() =>
                    {
                        // On cancel the parameter jumps to its target, so an interrupted fade
                        // still ends at the requested value.
                        _mixer.SetFloat(effectName, value);
                    })
                    .Bind((x) =>
                    {
                        _mixer.SetFloat(effectName, x);
                    })
                    .ToUniTask(cts.Token);
            }
            else
            {
                await LMotion.Create(currentValue, value, time)
                    .WithOnComplete(callback)
                    .WithOnCancel(() =>
                    {
                        _mixer.SetFloat(effectName, value);
                    })
                    .Bind((x) =>
                    {
                        _mixer.SetFloat(effectName, x);
                    })
                    .ToUniTask();
            }
        }
        
        /// <summary>
        /// Converts a linear volume to decibels and fades the mixer parameter named after the group
        /// toward it.
        /// </summary>
        public async UniTask ChangeGroupVolume(AudioGroupType groupType, float value, float time, Action callback = null, CancellationTokenSource cts = null)
        {
            // Cancels the token of any earlier fade on this group before replacing the stored
            // source.
            if(_volumeCancellationSources.ContainsKey(groupType))
                _volumeCancellationSources[groupType].Cancel();

            // A caller's token source is stored and used, so the caller can cancel this fade
            // itself; otherwise a new one is made.
            _volumeCancellationSources[groupType] = cts ?? new CancellationTokenSource();

            // Decibels are 20 times log10 of the value, so 1 gives 0 dB, 0.5 about -6 dB, and 0 is
            // clamped to 0.001, giving -60 dB. The group's name is used as the exposed parameter
            // name.
            await ApplyParameter(_audioMixerGroups[groupType].name, Mathf.Log10(value is 0 ? 0.001f : value) * 20, time, callback, _volumeCancellationSources[groupType]);
        }
    }
}
