namespace LibMyType
{
    /// <summary>
    /// Plug-in Specifications.
    /// </summary>
    public enum PLUGIN_SPEC
    {
        /// <summary>
        /// Version value 1 identifies the layout used by PLUGIN_INFO_V1.
        /// </summary>
        PLUGIN_SPEC_V1 = 1,
    }
}
