/*
 * Tests the audio service, factory and source pool against the mixer and the clips of the audio
 * partitions. xUnit creates a new class instance for each test, so the field initializer boots a
 * fresh game every time. The properties resolve services from that container on each read. After a
 * play call, `Source` takes whichever `AudioSource` the scene holds as the one that played.
 * `Mixer` and `Exposed` read the mixer's exposed parameters to check volume fades. Frames are
 * driven by hand, so started plays are forgotten, not awaited.
 */
using Code.Infrastructure.Audio;
using Cysharp.Threading.Tasks;
using Host;
using Reflex.Core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Audio;
using Xunit;

namespace Tests
{
    public class AudioTests
    {
        private readonly Container _container = Game.Boot();
        private IAudioService Service => _container.Resolve<IAudioService>();
        private IAudioFactory Factory => _container.Resolve<IAudioFactory>();
        private IAudioSourcePool Pool => _container.Resolve<IAudioSourcePool>();
        private static AudioSource Source => Object.FindAnyObjectByType<AudioSource>();
        private static Vector3 Listener => Object.FindAnyObjectByType<AudioListener>().transform.position;
        /// <summary>
        /// Loads the mixer through Addressables and waits for it by ticking frames on every read.
        /// </summary>
        private static AudioMixer Mixer => Game.Run(Addressables.LoadAssetAsync<AudioMixer>("Audio/Mixer").ToUniTask());

        private static float Exposed(string name)
        {
            Mixer.GetFloat(name, out float value);
            return value;
        }

        private void Load(AudioPartition partition) => Game.Run(Factory.LoadAudioClips(partition));

        [Fact]
        public void LoadAudioClipsLoadsAPartitionsClipsAndUnloadAudioClipsDropsThem()
        {
            // Index 2 of the SFX partition is the clip with distance levels, and index 1 of UI is
            // a single clip.
            AudioReferenceLODed hum = (AudioReferenceLODed)Factory.ReferenceDictionary[AudioPartition.SFX][2];
            AudioReferenceSingle click = (AudioReferenceSingle)Factory.ReferenceDictionary[AudioPartition.UI][1];

            Load(AudioPartition.SFX);
            // Loading SFX fills both levels: Interior is 0.25 s long and Far is 1 s long.
            Assert.Equal(0.25f, hum.Interior.length);
            Assert.Equal(1f, hum.Far.length);
            Assert.NotNull(((AudioReferenceRandom)Factory.ReferenceDictionary[AudioPartition.SFX][1]).Clip);
            // UI was not loaded, so its clip is still empty. Loading is done per partition.
            Assert.Null(click.Clip);

            Factory.UnloadAudioClips(AudioPartition.SFX);
            Assert.Null(hum.Interior);
            Assert.Null(hum.Far);
        }

        [Fact]
        public void PlayOneShotAtAPositionPlaysOnAPooledSourceInTheGroupAndReturnsItWhenDone()
        {
            Load(AudioPartition.UI);
            Vector3 at = new Vector3(1, 2, 3);

            // The source already plays, placed and routed, before the first frame ticks.
            Service.PlayOneShot(AudioPartition.UI, 1, AudioGroupType.UIFX, at).Forget();
            AudioSource source = Source;
            Assert.True(source.isPlaying);
            Assert.Equal(at, source.transform.position);
            Assert.Same(Mixer.FindMatchingGroups("UIFX")[0], source.outputAudioMixerGroup);

            PlayMode.Frames(25);
            Assert.True(source.isPlaying);
            // While the clip plays, the pool hands out a different source, so a busy source is
            // never shared.
            Assert.NotSame(source, Pool.GetSource(AudioSourceType.NoBlend));

            Game.Until(() => !source.isPlaying);
            // Two more frames let the finished play return its source before the pool is asked
            // again.
            PlayMode.Frames(2);
            Assert.Same(source, Pool.GetSource(AudioSourceType.NoBlend));
        }

        [Fact]
        public void PlayOneShotWithLODPicksTheClipByTheListenersDistance()
        {
            Load(AudioPartition.SFX);
            // Each pair is a distance from the listener and the clip length expected there. 3
            // gives the 0.25 s Interior clip and 70 the 1 s Far clip; 12 and 35 give the levels in
            // between.
            foreach ((float distance, float length) in new[] { (3f, 0.25f), (12f, 0.5f), (35f, 0.75f), (70f, 1f) })
            {
                float start = Time.time;
                Service.PlayOneShot(AudioPartition.SFX, 2, AudioGroupType.SFX, Listener + new Vector3(0, 0, distance),
                    AudioSourceType.Blend, null, true).Forget();
                AudioSource source = Source;

                Game.Until(() => !source.isPlaying);
                // The play may be seen to end up to one 1/60 s frame late, hence the upper bound
                // of length + 1/60 s.
                Assert.InRange(Time.time - start, length - 0.001f, length + 1 / 60f + 0.001f);
                // Lets the source go back to the pool before the next distance is tried.
                PlayMode.Frames(2);
            }
        }

        [Fact]
        public void PlayOneShotWithATransformKeepsTheSourceOnItWhileItMoves()
        {
            Load(AudioPartition.SFX);
            Transform target = new GameObject("Target").transform;
            target.position = Listener + new Vector3(2, 0, 0);

            // A Follow source is tied to the target transform, not to a fixed position.
            Service.PlayOneShot(AudioPartition.SFX, 2, AudioGroupType.SFX, target, AudioSourceType.Follow).Forget();
            AudioSource source = Source;
            for (int i = 0; i < 10; i++)
            {
                target.position += new Vector3(0.5f, 0, 1);
                PlayMode.Frames(1);
                // The source's position is checked after every frame in which the target moved.
                Assert.Equal(target.position, source.transform.position);
            }
            Assert.True(source.isPlaying);
        }

        [Fact]
        public void PlayOneShotWithATransformOfAClipWithoutLODsPlaysItAndReturnsTheSource()
        {
            Load(AudioPartition.UI);

            Service.PlayOneShot(AudioPartition.UI, 1, AudioGroupType.UIFX, new GameObject("Target").transform, AudioSourceType.Follow).Forget();
            AudioSource source = Source;
            // A clip without levels still plays when given a transform.
            Assert.True(source.isPlaying);

            Game.Until(() => !source.isPlaying);
            PlayMode.Frames(2);
            // When it ends, the source goes back to the NoBlend pool, like a play at a fixed
            // position.
            Assert.Same(source, Pool.GetSource(AudioSourceType.NoBlend));
        }

        [Fact]
        public void AnIdThatNoInfoHasPlaysNothing()
        {
            Load(AudioPartition.UI);

            // UI id 99 has no clip info, so no source is taken or created.
            Service.PlayOneShot(AudioPartition.UI, 99, AudioGroupType.UIFX, Vector3.zero).Forget();
            PlayMode.Frames(2);

            Assert.Null(Source);
        }

        [Fact]
        public void PlayRepeatedlyPlaysAgainWhenTheClipEndsUntilCancelMusicFreesTheSource()
        {
            Load(AudioPartition.UI);

            Service.PlayRepeatedly(AudioPartition.UI, 1, AudioGroupType.UIFX).Forget();
            AudioSource source = Source;
            PlayMode.Frames(75);
            // Still playing after 75 frames, because it starts again whenever the clip ends.
            Assert.True(source.isPlaying);
            Assert.Same(Mixer.FindMatchingGroups("UIFX")[0], source.outputAudioMixerGroup);

            Service.CancelMusic(AudioPartition.UI, 1);
            PlayMode.Frames(2);
            Assert.False(source.isPlaying);
            // Cancelling stops the source, clears its clip and returns it to the NoBlend pool.
            Assert.Null(source.resource);
            Assert.Same(source, Pool.GetSource(AudioSourceType.NoBlend));
        }

        [Fact]
        public void ChangeGroupVolumeFadesTheExposedValueTo20Log10OfTheValueOverTheTime()
        {
            // The target is 20*log10(0.1) = -20 dB, reached over 1 s from 0 dB.
            UniTask fade = Service.ChangeGroupVolume(AudioGroupType.Music, 0.1f, 1f);
            PlayMode.Frames(30);
            // 30 frames is about half the fade, so the value should be near -10 dB.
            Assert.InRange(Exposed("Music"), -10.5f, -9.5f);

            Game.Run(fade);
            Assert.Equal(-20f, Exposed("Music"), 3);

            Game.Run(Service.ChangeGroupVolume(AudioGroupType.Music, 0f, 0.5f));
            // A value of 0 has no logarithm, and the fade ends at -60 dB instead.
            Assert.Equal(-60f, Exposed("Music"), 3);
        }

        [Fact]
        public void ASecondFadeStartedDuringTheFirstWins()
        {
            // The first fade heads for silence over 1 s.
            UniTask first = Service.ChangeGroupVolume(AudioGroupType.SFX, 0f, 1f);
            PlayMode.Frames(20);

            // The second fade starts 20 frames in and runs to completion at 1, which is 0 dB.
            Game.Run(Service.ChangeGroupVolume(AudioGroupType.SFX, 1f, 0.5f));
            PlayMode.Frames(60);

            // Starting the second fade cancels the first, and 60 more frames of the first do not
            // pull the level back down.
            Assert.Equal(UniTaskStatus.Canceled, first.Status);
            Assert.Equal(0f, Exposed("SFX"), 3);
        }
    }
}
