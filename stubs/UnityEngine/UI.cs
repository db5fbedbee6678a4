// Stand-in for Unity's UI package (not Unity's code), with only the members the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
        }
        internal override string Describe() => $"fill {fill:0.##}";
    }

    public class Text : Component
    {
        public string text = "";
        internal override string Describe() => $"\"{text}\"";
    }

    public class Button : Component { }

    public class CanvasScaler : Component
    {
        /// <summary>
        /// Unity's enum also has ConstantPixelSize, its default mode; here ScaleWithScreenSize is
        /// the only value, so it is the default.
        /// </summary>
        public enum ScaleMode { ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
        internal override string Describe() => $"canvas {uiScaleMode} {referenceResolution.x}x{referenceResolution.y} match {matchWidthOrHeight}";
    }
}
