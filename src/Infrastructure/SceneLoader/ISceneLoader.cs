/*
 * Loads scenes by ID, with extra bindings for the scene container before it is built, and unloads
 * them.
 */
using System;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using UnityEngine.SceneManagement;

namespace Code.Infrastructure.SceneLoader
{
    public interface ISceneLoader
    {
        UniTask LoadSceneAsync(SceneId id, LoadSceneMode loadMode, bool setActive,
            Action<Scene, ContainerBuilder> beforeContainerBuild = null, Action<Scene, ContainerBuilder> overrideParent = null);
        UniTask UnloadSceneAsync(SceneId id);
    }
}
