// Stand-in for the post-processing stack (engine-side rendering): profiles hold their models'
// settings; nothing is drawn.
using System;

namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class GrainModel : PostProcessingModel
    {
        [Serializable] public struct Settings { public bool colored; public float intensity, size, luminanceContribution; }
        public Settings settings;
    }
    public class VignetteModel : PostProcessingModel
    {
        [Serializable] public struct Settings { public Color color; public Vector2 center; public float intensity, smoothness, roundness; public bool rounded; }
        public Settings settings;
    }
    public class ColorGradingModel : PostProcessingModel
    {
        [Serializable] public struct BasicSettings { public float postExposure, temperature, tint, hueShift, saturation, contrast; }
        [Serializable] public struct Settings { public BasicSettings basic; }
        public Settings settings;
    }
    /// <summary>
    /// Bloom, depth of field and motion blur carry no settings in this stub, unlike the
    /// post-processing stack, where each model has its own settings struct.
    /// </summary>
    public class BloomModel : PostProcessingModel { }
    public class DepthOfFieldModel : PostProcessingModel { }
    public class MotionBlurModel : PostProcessingModel { }

    public class PostProcessingProfile : ScriptableObject
    {
        public GrainModel grain = new GrainModel();
        public VignetteModel vignette = new VignetteModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
        public BloomModel bloom = new BloomModel();
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public MotionBlurModel motionBlur = new MotionBlurModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
