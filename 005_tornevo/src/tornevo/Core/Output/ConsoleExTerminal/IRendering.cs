using Spectre.Console.Rendering;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Places components on the console and writes into them at positions relative to their boxes
    /// (Rendering).
    /// </summary>
    public interface IRendering
    {
        BoundingBox CalcAvailableBoundingBox(IComponent component, OrderStratetgy? orderstratergy = null);

        Position GetLocalPosition(Position? absPosition, params BoundingBox[] boxes);

        Position GetAbsolutePosition(Position relPosition, params BoundingBox[] boxes);

        void MoveAt(Position relative, params BoundingBox[] boxes);

        void WriteText(string text, Position relative, params BoundingBox[] boxes);

        void WriteMarkup(IRenderable renderable, Position relative, params BoundingBox[] boxes);
    }
}
