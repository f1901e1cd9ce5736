namespace Grafcet_Design
{
    // GrafCetの節どおしの矢印を表す列挙体
    public enum LinkType
    {
        track,
        divergence_and,
        convergence_and,
        divergence_or,
        convergence_or,
        none
    }
}
