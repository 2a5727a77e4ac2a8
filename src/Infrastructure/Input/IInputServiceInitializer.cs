/*
 * Single asynchronous step that loads the input settings.
 */
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.Input
{
    public interface IInputServiceInitializer
    {
        UniTask LoadConfigs();
    }
}
