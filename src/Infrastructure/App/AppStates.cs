/*
 * Application states; Testing is the one that TestingState handles.
 */
namespace Code.Infrastructure.App
{
    public enum AppStates
    {
        Testing,
    }
}
