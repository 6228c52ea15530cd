// Stands in for Sirenix Odin Inspector's attributes: editor-only hints, all no-ops here.
using System;

namespace Sirenix.OdinInspector
{
    public enum InlineEditorModes { GUIOnly, GUIAndHeader, GUIAndPreview, SmallPreview, LargePreview, FullEditor }
    public enum ButtonSizes { Small, Medium, Large, Gigantic }

    public class ReadOnlyAttribute : Attribute { }
    public class AssetsOnlyAttribute : Attribute { }
    public class SceneObjectsOnlyAttribute : Attribute { }
    public class HideLabelAttribute : Attribute { }
    public class EnumToggleButtonsAttribute : Attribute { }
    /// <summary>
    /// Constructor arguments are dropped in this stub; Odin's attributes keep them as properties.
    /// </summary>
    public class TitleAttribute : Attribute { public TitleAttribute(string title) { } }
    public class ShowIfAttribute : Attribute { public ShowIfAttribute(string memberName, bool animate = true) { } }
    public class HideIfAttribute : Attribute { public HideIfAttribute(string memberName, bool animate = true) { } }
    public class GUIColorAttribute : Attribute { public GUIColorAttribute(float r, float g, float b, float a = 1f) { } }
    public class InlineEditorAttribute : Attribute { public InlineEditorAttribute(InlineEditorModes mode = InlineEditorModes.GUIOnly) { } }
    public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string group) { } }
    public class FoldoutGroupAttribute : Attribute { public FoldoutGroupAttribute(string group) { } }
    public class InfoBoxAttribute : Attribute { public InfoBoxAttribute(string message) { } }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { }
        public ButtonAttribute(string name) { }
    }
}
