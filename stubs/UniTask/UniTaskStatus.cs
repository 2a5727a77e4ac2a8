/* Stand-in for Cysharp.Threading.Tasks.UniTaskStatus. */
namespace Cysharp.Threading.Tasks
{
    public enum UniTaskStatus
    {
        Pending,
        Succeeded,
        Faulted,
        Canceled
    }
}
