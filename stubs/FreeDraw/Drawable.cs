// Stand-in for the outside package FreeDraw: the drawable surface's pen settings that src/ sets;
// it draws nothing.
using UnityEngine;

namespace FreeDraw
{
    public class Drawable : MonoBehaviour
    {
        public delegate void BrushFunction(Vector2 worldPosition);

        public static Color Pen_Colour = Color.red;
        public static int Pen_Width = 3;
        /// <summary>The surface in the scene, set when it wakes.</summary>
        public static Drawable drawable;

        public BrushFunction current_brush;

        void Awake()
        {
            drawable = this;
        }

        /// <summary>Makes the pen, with Pen_Colour and Pen_Width, the brush in use.</summary>
        public void SetPenBrush()
        {
            current_brush = PenBrush;
        }

        /// <summary>The pen: paints Pen_Colour Pen_Width wide at a point. Painting pixels is the renderer's part, left out here.</summary>
        public void PenBrush(Vector2 worldPosition) { }
    }
}
