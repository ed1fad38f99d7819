// Stand-in for the Dynamic Shadow Projector asset's renderer component
// (DynamicShadowProjector.ShadowTextureRenderer): it marks a camera that renders a shadow texture,
// which the recorder skips. Written for this project from its callers; not the asset's code.
using UnityEngine;

namespace DynamicShadowProjector
{
    public class ShadowTextureRenderer : MonoBehaviour
    {
    }
}
