/* Stand-in for UnityEngine.Cursor and CursorLockMode (engine): the cursor lock state. */
namespace UnityEngine
{
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }
}
