// Stand-in for the outside package UnityEngine.UI.Extensions: the line, circle and line connector
// graphics that src/ draws with. They keep their geometry; nothing is rendered.
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    /// <summary>A line through Points, LineThickness wide.</summary>
    public class UILineRenderer : MaskableGraphic
    {
        public Vector2[] Points = new Vector2[0];
        public float LineThickness = 2;
    }

    /// <summary>A circle filling its RectTransform.</summary>
    public class UICircle : MaskableGraphic { }

    /// <summary>Each frame sets the UILineRenderer on its object to run between its transforms.</summary>
    public class UILineConnector : MonoBehaviour
    {
        public RectTransform[] transforms = new RectTransform[2];
        UILineRenderer line;

        void Awake()
        {
            line = GetComponent<UILineRenderer>();
        }

        void Update()
        {
            if (line == null || transforms == null) return;
            var points = new Vector2[transforms.Length];
            for (int i = 0; i < transforms.Length; i++)
                if (transforms[i] != null) points[i] = transforms[i].position - transform.position;
            line.Points = points;
        }
    }
}
