// Stand-in for the Post Processing (v1) package: a profile holds its effect models and their
// settings; a camera's PostProcessingBehaviour points at one. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled = true;
    }

    public class BloomModel : PostProcessingModel { }
    public class AntialiasingModel : PostProcessingModel { }
    public class ScreenSpaceReflectionModel : PostProcessingModel { }

    public class ColorGradingModel : PostProcessingModel
    {
        public struct LinearWheelsSettings
        {
            public Color gamma;
        }

        public struct ColorWheelsSettings
        {
            public LinearWheelsSettings linear;
        }

        public struct Settings
        {
            public ColorWheelsSettings colorWheels;
        }

        public Settings settings;
    }

    public class PostProcessingProfile : Object
    {
        public BloomModel bloom = new BloomModel();
        public AntialiasingModel antialiasing = new AntialiasingModel();
        public ScreenSpaceReflectionModel screenSpaceReflection = new ScreenSpaceReflectionModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
