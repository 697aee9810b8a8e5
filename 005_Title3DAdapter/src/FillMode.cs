namespace Title3DAdapter
{
    /// <summary>
    /// Implicit numbering makes FILL_WIREFRAME 0, hence the default value.
    /// </summary>
    public enum FillMode
    {
        FILL_WIREFRAME,               // Just draw the wireframe mesh
        FILL_SOLID,                      // Rasterize/color fill the polygons
    }
}
