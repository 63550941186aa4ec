using Xunit;

/// <summary>UI Extensions: the VR cursor enters, submits and leaves a button; the Vector4 surrogate round trip.</summary>
public class UIExtensionsTests
{
    [Fact]
    public void CursorEntersSubmitsAndLeavesTheButtonAndTheSurrogateReadsBackTheVector()
    {
        using (Session s = new Session())
        {
            // A right-button drag moves the mouse without a left press; a left tap away submits nothing.
            string o = s.Play("drag right 100 100 960 360 5; show Button; tap 960 360; drag right 960 360 200 200 5; show Button; tap 200 200", "UIExtensions");
            Assert.Contains("Vector4 written (1.50, -2.00, 3.25, 4.00), read back (1.50, -2.00, 3.25, 4.00)", o);
            string[] shows = o.Split("Button  (button)");
            Assert.StartsWith("  (hovered)", shows[1]);
            Assert.Equal(1, o.Split("Button clicked").Length - 1);
            Assert.DoesNotContain("hovered", shows[2]);
        }
    }
}
