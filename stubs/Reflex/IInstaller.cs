/* Stand-in for Reflex.Core.IInstaller (Reflex DI): a scene component that registers bindings. */
namespace Reflex.Core
{
    public interface IInstaller
    {
        void InstallBindings(ContainerBuilder containerBuilder);
    }
}
