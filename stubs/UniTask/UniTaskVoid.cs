/* Stand-in for Cysharp.Threading.Tasks.UniTaskVoid: a fire-and-forget async result. */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        private readonly Task _task;

        internal UniTaskVoid(Task task)
        {
            _task = task;
        }

        /// <summary>
        /// UniTask's own Forget has an empty body; this one hands the task to LogFault.
        /// </summary>
        public void Forget()
        {
            UniTaskExtensions.LogFault(_task ?? Task.CompletedTask);
        }
    }
}
