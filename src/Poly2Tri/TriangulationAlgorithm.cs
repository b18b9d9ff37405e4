namespace Poly2Tri
{
    /// <summary>
    /// Winding of a point triple; Collinear means neither clockwise nor counterclockwise.
    /// </summary>
    public enum Orientation
    {
        CW,
        CCW,
        Collinear
    }

    public enum TriangulationAlgorithm
    {
        /// <summary>
        /// DTSweep is the only algorithm listed, so it is the sole choice.
        /// </summary>
        DTSweep
    }

    public enum TriangulationMode
    {
        /// <summary>
        /// Used to fill a convex polygon - ideal when you have a collection of unordered points or they do not share egdes.
        /// </summary>
        Unconstrained,
        /// <summary>
        /// Used to fill a circular polygon with holes - ideal you have the points are a continuous line that don't create any overlapping edges.
        /// </summary>
        Constrained,
        /// <summary>
        /// Used to fill polygons that have holes and non-convex edges.
        /// </summary>
        Polygon
    }
}
