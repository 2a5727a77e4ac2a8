/*
 * Scene installer for the testing level. It registers the inspector-set level data in the scene
 * container and waits for that container to be built. One frame later it injects the player
 * through the registered IPlayerFactory, drops its build subscription so this runs once, and keeps
 * the scene container manager.
 */
using System;
using Code.Game.Gameplay.Player.Factory;
using Code.Infrastructure.SceneLoader;
using Cysharp.Threading.Tasks;
using R3;
using Reflex.Core;
using UnityEngine;

namespace Code.Game.TestingLevel
{
    public class TestingLevelSceneInstaller : MonoBehaviour, IInstaller, IDisposable
    {
        private IDisposable _onContainerBuildDisposable;
        [SerializeField] private TestingLevelData testingLevelData;
        private ISceneContainerManager _sceneContainerManager;

        public void InstallBindings(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterValue(testingLevelData);
            _onContainerBuildDisposable = Observable.FromEvent<Container>(
                    h => containerBuilder.OnContainerBuilt += h,
                    h => containerBuilder.OnContainerBuilt -= h)
                .Subscribe((x) => OnContainerBuilt(x).Forget());
        }

        private async UniTaskVoid OnContainerBuilt(Container container)
        {
            await UniTask.Yield();
            
            // IPlayerFactory must already be registered when this container is built, as
            // TestingState does in its beforeContainerBuild callback.
            container.Resolve<IPlayerFactory>().InjectPlayer(container);
            _onContainerBuildDisposable.Dispose();

            _sceneContainerManager = container.Resolve<ISceneContainerManager>();
        }

        public void Dispose()
        {
        }
    }
}
