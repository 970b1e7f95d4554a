/*
 * Carries one version string in the field ftueVersion.
 */
namespace SharedLogicUtils.source.DataTypes
{
    public class FTUEVersionData
    {
        public string ftueVersion;
    }
}
