/*
 * Declares two enums with fixed integer values, one for the kinds of step and one for the kinds of
 * link between steps.
 */
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Grafcet_Design
{
    public enum StepType
    {
        initial = 0,
        normal = 1,
        sub_grafcet = 2
    }

    // GrafCetの節どおしの矢印を表す列挙体
    public enum LinkType
    {
        track = 0,
        divergence_and = 1,
        convergence_and = 2,
        divergence_or = 3,
        convergence_or = 4,
        none = 5
    }
}
