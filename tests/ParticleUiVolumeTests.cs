/*
 * Tests the particle pools and particle service, the UI factory's panel loading, and the boot-time
 * load of the volume settings. Particle tests load the Default partition, then use `Next` to learn
 * which pooled system is handed out next. This lets them see whether an emit still holds that
 * system or has given it back. A destroyed Unity object compares as false, which the tests use to
 * see pools being destroyed one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Code.Infrastructure.Particles;
using Code.Infrastructure.UI;
using Code.Infrastructure.Volume;
using Cysharp.Threading.Tasks;
using Host;
using Reflex.Core;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Tests
{
    // The caller's panel: its settings and prefab are tests/Assets/UI/TestPanelSettings and TestPanel (PanelType 1).
    public class TestPanel : UIPanel
    {
        public override UniTask Open(CancellationToken cts = default) => UniTask.CompletedTask;
        public override UniTask Close(CancellationToken cts = default) => UniTask.CompletedTask;
    }

    public class ParticleUiVolumeTests
    {
        /// <summary>
        /// Every particle test uses id 1 of the Default partition.
        /// </summary>
        private const ParticlePartition Default = ParticlePartition.Default;
        private static readonly ParticlePartitionIDPair Sparks = new ParticlePartitionIDPair(Default, 1);
        private static readonly Vector3 Place = new Vector3(1, 2, 3);
        private static readonly Quaternion Turn = Quaternion.Euler(new Vector3(0, 90, 0));

        private static IParticlePoolManagerForService LoadSparks(Container container)
        {
            IParticlePoolManagerForService pools = container.Resolve<IParticlePoolManagerForService>();
            // Before loading, the partition is unknown to the pools.
            Assert.Throws<KeyNotFoundException>(() => pools.GetParticleSystem(Default, 1));
            Game.Run(container.Resolve<IParticleLoader>().LoadParticleSystems(Default));
            return pools;
        }

        // Takes a system from the pool and gives it back: the next one the pool hands out.
        private static ParticleSystem Next(IParticlePoolManagerForService pools)
        {
            ParticleSystem system = pools.GetParticleSystem(Default, 1);
            pools.ReleaseParticleSystem(Default, 1, system);
            return system;
        }

        [Fact]
        public void LoadedPoolHandsOutAReleasedSystemAgainUntilReleaseParticlesEmptiesIt()
        {
            Container container = Game.Boot();
            IParticlePoolManagerForService pools = LoadSparks(container);

            ParticleSystem system = Next(pools);
            Assert.True(system);
            // A released system is the next one handed out again.
            Assert.Same(system, Next(pools));

            // Loading the partition a second time replaces the pool.
            Game.Run(container.Resolve<IParticleLoader>().LoadParticleSystems(Default));
            PlayMode.Frames(1);
            // The old system is destroyed once the frame ends, so it compares false.
            Assert.False(system);
            system = Next(pools);
            Assert.True(system);

            container.Resolve<IParticleLoader>().ReleaseParticles(Default);
            PlayMode.Frames(1);
            Assert.False(system);
            // Releasing destroys the pool's systems and forgets the partition again.
            Assert.Throws<KeyNotFoundException>(() => pools.GetParticleSystem(Default, 1));
        }

        [Fact]
        public void EmitOneShotBurstsAtThePlaceAndReturnsTheSystemOnlyAfterItsParticlesExpire()
        {
            Container container = Game.Boot();
            IParticlePoolManagerForService pools = LoadSparks(container);
            ParticleSystem system = Next(pools);

            container.Resolve<IParticleService>().EmitOneShot(Sparks, 5, Place, Turn).Forget();
            // Position and rotation are set before the first frame runs.
            Assert.Equal(Place, system.transform.position);
            Assert.Equal(Turn, system.transform.rotation);

            PlayMode.Frames(25);
            // 25 frames in, all 5 particles are alive and the system is still held.
            Assert.Equal(5, system.particleCount);
            Assert.NotSame(system, pools.GetParticleSystem(Default, 1));

            PlayMode.Frames(10);
            Assert.Equal(0, system.particleCount);
            // 10 frames later the particles have expired and the system is back in the pool.
            Assert.Same(system, pools.GetParticleSystem(Default, 1));
        }

        [Fact]
        public void EmitTillCancelledPlaysUntilCancelledThenStopsAndReturnsTheSystem()
        {
            Container container = Game.Boot();
            IParticlePoolManagerForService pools = LoadSparks(container);
            ParticleSystem system = Next(pools);
            CancellationTokenSource cts = new CancellationTokenSource();

            container.Resolve<IParticleService>().EmitTillCancelled(Sparks, cts.Token, Place, Turn).Forget();
            PlayMode.Frames(60);
            Assert.Equal(Place, system.transform.position);
            // After 60 frames of continuous emission, between 20 and 40 particles are alive.
            Assert.InRange(system.particleCount, 20, 40);
            Assert.NotSame(system, pools.GetParticleSystem(Default, 1));

            cts.Cancel();
            PlayMode.Frames(35);
            // 35 frames after cancelling, the particles have died out and the system has been
            // returned.
            Assert.Equal(0, system.particleCount);
            Assert.Same(system, pools.GetParticleSystem(Default, 1));
        }

        [Fact]
        public void LoadPanelPutsThePanelOfItsSettingsOnTheChosenCanvasOrParentWithItsType()
        {
            Container container = Game.Boot();
            UIFactory factory = (UIFactory)container.Resolve<IUIFactory>();
            Transform parent = new GameObject("Parent").transform;

            (bool Gameplay, Transform Parent, Transform Expected)[] cases =
            {
                (true, null, factory.GameplayCanvas.transform),
                (false, null, factory.Canvas.transform),
                (true, parent, parent),
            };
            // Each case is gameplay flag and parent against the expected parent: null goes to the
            // gameplay canvas or the plain canvas, and an explicit parent is used instead.
            foreach (var c in cases)
            {
                // Panel type 0 picks the panel settings whose prefab is the test panel.
                UIPanel panel = Game.Run(factory.LoadPanel((UIPanelType)0, c.Gameplay, c.Parent));
                Assert.IsType<TestPanel>(panel);
                Assert.Equal("TestPanel(Clone)", panel.name);
                Assert.Same(c.Expected, panel.transform.parent);
                Assert.Equal((UIPanelType)0, panel.PanelType);
            }
        }

        [Fact]
        public void BootLoadsTheVolumeSettingsLabel()
        {
            Game.Boot();
            VolumeSettings settings = Game.Run(Addressables.LoadAssetAsync<VolumeSettings>("Configs/Volume/VolumeSettings").ToUniTask());

            // Addressables keeps each unreleased load; the VolumeFactory's label load holds this boot's settings.
            IEnumerable live = (IEnumerable)typeof(Addressables).GetField("_live", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Looks for a held load whose value is a list holding this one settings asset.
            Assert.Contains(live.Cast<object>()
                .Select(o => o.GetType().GetProperty("Value", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o))
                .OfType<IList<VolumeSettings>>(), loaded => loaded.SequenceEqual(new[] { settings }));
        }
    }
}
