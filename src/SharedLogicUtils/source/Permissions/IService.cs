/*
 * Declares a permission check whose map name defaults to DefaultPermissionsMapName.
 */
namespace SharedLogicUtils.source.Permissions
{
    public interface IService
    {
        public bool HasPermission(string permission, string mapName = PermissionsFlags.DefaultPermissionsMapName);
    }
}
