/*
 * UI panel kinds.
 */
namespace Code.Infrastructure.UI
{
    public enum UIPanelType
    {
    }
}
