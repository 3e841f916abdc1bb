namespace ScenarioManager.Properties
{
    using System.Resources;

    // Access to the strings of Resources.resx (the specification cell templates).
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ScenarioManager.Properties.Resources", typeof(Resources).Assembly));
    }
}
