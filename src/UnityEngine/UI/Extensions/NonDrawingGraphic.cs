using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Example UI graphic that passes raycast, useful for scenario where a raycast area is needed but drawing is not desired
    /// </summary>
    [AddComponentMenu("Layout/Extensions/NonDrawingGraphic")]
    public class NonDrawingGraphic : MaskableGraphic
    {
        public NonDrawingGraphic() : base()
        {

        }

        /// <summary>
        /// Dirty calls are ignored because there is nothing to rebuild.
        /// </summary>
        public override void SetMaterialDirty() { return; }
        public override void SetVerticesDirty() { return; }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();

            return;
        }
    }
}
