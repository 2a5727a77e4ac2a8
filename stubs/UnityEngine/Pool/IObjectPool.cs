/* Stand-in for UnityEngine.Pool.IObjectPool<T> (engine): a pool to get items from and release them to. */
namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        T Get();
        void Release(T element);
        void Clear();
    }
}
