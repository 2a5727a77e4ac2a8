/*
 * Single asynchronous step that loads the scene infos.
 */
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.SceneLoader
{
    public interface ICustomSceneManagerInitializer
    {
        UniTask LoadConfigs();
    }
}
