/*
 * Database kinds; default 0 is Access, and UnKnow is 2.
 */
namespace FenbeNor.Components
{
    public enum DataSourceType
    {
        Access = 0,
        MsSqlServer = 1,
        UnKnow = 2
    }

}
