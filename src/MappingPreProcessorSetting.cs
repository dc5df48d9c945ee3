namespace SBRMapping
{
    /// <summary>
    /// The setting that a pre-processing step is handed with each call.
    /// </summary>
    public class MappingPreProcessorSetting
    {
    }
}
