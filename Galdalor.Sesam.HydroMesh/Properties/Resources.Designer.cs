namespace Galdalor.Sesam.HydroMesh.Properties
{
    /// <summary>
    /// Strongly typed access to the library's Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceManager ??= new System.Resources.ResourceManager("Galdalor.Sesam.HydroMesh.Properties.Resources", typeof(Resources).Assembly);

        internal static string MeshingParametersChangedMessage => ResourceManager.GetString("MeshingParametersChangedMessage");
    }
}
