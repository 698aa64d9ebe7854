// Stand-in for Plugin.BreachDetector (no registry here serves it): the device stand-in gives the answer.
namespace Plugin.BreachDetector.Abstractions
{
    public interface IBreachDetector
    {
        bool? IsRooted();
    }
}

namespace Plugin.BreachDetector
{
    public static class CrossBreachDetector
    {
        public static bool IsSupported => Current != null;

        public static Abstractions.IBreachDetector Current { get; set; }
    }
}
