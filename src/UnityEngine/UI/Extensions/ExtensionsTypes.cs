/*
 * Declares gradient direction and mode options, a navigation mode, and the contract for objects
 * that box selection can mark.
 */
namespace UnityEngine.UI.Extensions
{
    public enum GradientDir
    {
        Vertical,
        Horizontal,
        DiagonalLeftToRight,
        DiagonalRightToLeft
    }

    public enum GradientMode
    {
        Global,
        Local
    }

    public interface IBoxSelectable
    {
        bool selected { get; set; }

        bool preSelected { get; set; }

        /// <summary>
        /// Matches Component.transform, so a MonoBehaviour meets this member with no extra code.
        /// </summary>
        Transform transform { get; }
    }

    public enum NavigationMode
    {
        Auto,
        Manual
    }
}
