using Spectre.Console.Rendering;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// A docked part of the console terminal (input line, results, info panel): it computes its
    /// boxes from its view info and renders its content.
    /// </summary>
    public interface IComponent
    {
        string Name { get; }

        BoundingBox ContentBoundingBox { get; }

        BoundingBox OuterBoundingBox { get; }

        ComponentViewInfo ViewInfo();

        BoundingBox CalcBoundingBox(BoundingBox viewport, bool recalc = true);

        void SetContent(string text);

        IRenderable RenderComponent(bool firsttime, Rendering? rendering = null);
    }

    /// <summary>
    /// A terminal component that the rendering lays out with its own order strategy.
    /// </summary>
    public interface IConsoleComponent : IComponent
    {
    }
}
