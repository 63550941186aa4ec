using System.Runtime.Serialization;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Build;

/// <summary>
/// The UIExtensions scene: a VRCursor that follows the mouse (a pixel is 0.01 of a world unit) and
/// a world button that the cursor enters, submits and leaves; on load, a Vector4 round trip
/// through Vector4Surrogate.
/// </summary>
public static class UIExtensionsScene
{
    public static void Build()
    {
        new GameObject("EventSystem", typeof(EventSystem), typeof(SurrogateRoundTrip));

        // The cursor's trigger box; the mouse at (x, y) puts it at (x * 0.01, y * 0.01 - 1, 0).
        GameObject cursor = Obj("Cursor", null, Vector3.zero, typeof(BoxCollider));
        BoxCollider trigger = cursor.GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(0.2f, 0.2f, 0.2f);
        Add<VRCursor>(cursor, "xSens", 0.01f, "ySens", 0.01f);

        // The button's box covers the cursor for the mouse within 50 pixels of (960, 360).
        GameObject button = Obj("Button", null, new Vector3(9.6f, 2.6f, 0), typeof(Button), typeof(BoxCollider));
        UnityEventTools.AddPersistentListener(button.GetComponent<Button>().onClick, () => Debug.Log("Button clicked"));
    }
}

/// <summary>The formatter's part: writes a Vector4 through the surrogate into a SerializationInfo and reads it back.</summary>
public class SurrogateRoundTrip : MonoBehaviour
{
#pragma warning disable SYSLIB0050
    void Start()
    {
        Vector4Surrogate surrogate = new Vector4Surrogate();
        SerializationInfo info = new SerializationInfo(typeof(Vector4), new FormatterConverter());
        Vector4 written = new Vector4(1.5f, -2f, 3.25f, 4f);
        surrogate.GetObjectData(written, info, default(StreamingContext));
        Vector4 read = (Vector4)surrogate.SetObjectData(new Vector4(), info, default(StreamingContext), null);
        Debug.Log("Vector4 written " + written + ", read back " + read);
    }
#pragma warning restore SYSLIB0050
}
